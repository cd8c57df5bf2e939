/*
 * Base NGUI popup dialog. Awake moves it under the object tagged `TAG_GUI_ROOT_ANCHOR` and raises
 * its depth above other windows. The `show` coroutines play a sound and a pop-in, then wait until
 * a button handler sets `btnPressed`, optionally timing out. The caller reads `dialogResult` and
 * calls `close`, which animates out and destroys the object. `OnMessageBoxOpen` fires at most once
 * per enable cycle, because `openAnnounced` is reset in OnDisable, while `OnMessageBoxClose` fires
 * on every disable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KKUnityExtension;

public class UIMCSMessageBox : MonoBehaviour {
	
	public bool showTopMenu;
	/// <summary>
	/// When set, Start does not announce the window and `cancelDialog(true)` does nothing; `show`
	/// still announces it.
	/// </summary>
	public bool ignoreBackButton;
	
	// 팝업창의 제목 라벨
	[SerializeField]
	public UILabel lblTitle;
	// 팝업창의 내용 라벨
	[SerializeField]
	public UILabel lblBody;
	// 팝업창의 왼쪽 버튼 (Positive:보통 "Yes"버튼)
	[SerializeField]
	public UIButton btnPositive;
	// 팝업창의 오른쪽 버튼 (Negative:보통 "No"버튼)
	[SerializeField]
	public UIButton btnNegative;	
	// 팝업창 패널
	[SerializeField]
	public UIPanel pnlMessageBox;
	// 버튼을 눌렀는지 체크하는 곳
	protected bool btnPressed = false;
	
	// 대화창 종료후 결과를 리턴 함
	public UIMCS_MESSAGEBOX_RESULT dialogResult;
	
	// 대화창 결과의 종류
	public enum UIMCS_MESSAGEBOX_RESULT {
		positive,
		negative,
		link,
		third,
		/// <summary>
		/// Every alias has the value of `positive`, so comparing a result with any of them is the
		/// same as comparing with `positive`.
		/// </summary>
		yes = positive, YES = positive, Yes = positive, ok = positive, OK = positive, button_1 = positive, Button1 = positive, MB_BTN1 = positive, first = positive, SELECT1 = positive, UIMCSMSG_BTN_POSITIVE = positive, RESULT_YES = positive,
	};
	
	/// <summary>
	/// When set, the box stays under its own parent instead of moving to the root anchor.
	/// </summary>
	public bool rootFixed = false;
	
	public GameObject hostSceneControllerGameObject;
	
	public bool disablePopAnimation = false;
	
	public string sfx_open = "sfx_ui_alert_open";
	public string sfx_close = "sfx_ui_alert_close";
	
	public static event System.Action<UIMCSMessageBox> OnMessageBoxOpen;
	public static event System.Action<UIMCSMessageBox> OnMessageBoxClose;
	
	public float elapsedAfterClick = 0;
	
	/// <summary>
	/// Ensures the `UIAnchor` refresh happens exactly once, in the first Update.
	/// </summary>
	private bool anchored;
	private bool openAnnounced;
	private UIAnchor anchor;
	/// <summary>
	/// Counts time for `show(float)`. Nothing shown here resets it, so it accumulates across timed
	/// shows of the same box.
	/// </summary>
	protected float elapsed = 0;
		
	/// <summary>
	/// Called through iTween's oncomplete once the pop-in scale ends. The base version loads a
	/// photo when a `BD_EditPicturePanel` is on the same object.
	/// </summary>
	protected virtual void onDidPopup( ){
		print("onDidPopup");
		
		if( GetComponent<BD_EditPicturePanel>() ){
			GetComponent<BD_EditPicturePanel>().loadPhoto();
		}
		
	}
	
	
	
	/** --------------------------------------------------------------------------------------------------------------
	 * On Awake
	 * 
	 * @parameter 
	 * @return 
	 / * -------------------------------------------------------------------------------------------------------------
	 */
	protected virtual void Awake()
	{
		
		// The `true` argument includes inactive children, so every mode panel is switched on,
		// hidden ones included.
		UIDorroRixModeConditionalTogglePanel [] modePanels = GetComponentsInChildren<UIDorroRixModeConditionalTogglePanel>(true);
		
		foreach(UIDorroRixModeConditionalTogglePanel panel in modePanels){
			panel.gameObject.SetActive(true);
		}
		
		// 버튼 눌렀는지 초기화
		btnPressed = false;
		
		// 루트 패널을 바꿔줌
		
		GameObject anchorObject = GameObject.FindGameObjectWithTag("TAG_GUI_ROOT_ANCHOR");
		// This local Transform is separate from the `anchor` field, which Start fills with this
		// object's `UIAnchor`.
		Transform anchor = anchorObject != null ? anchorObject.transform : null;
		
		if(!rootFixed && anchor != null)
		{			
			// 기존 루트 패널 연결을 끊고, 루트 앵커에 연결함
			transform.parent = anchor;
			// Position and scale are reset so the box sits at the anchor's origin at unit scale
			// after the reparent.
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			
		}
		
		
		// 다른 창보다 위에 오게함
		NGUITools.AdjustDepth(gameObject, 1000);
		// After the depth bump, panel depths under the anchor are normalized; this is skipped when
		// no anchor is tagged.
		if( anchor != null ){
			NGUITools.NormalizePanelDepths( anchor.gameObject);
		}
		
	}
	
	// Use this for initialization
	protected virtual void Start () {
		
		if( showTopMenu && BRANELORTopBar.instance ) {
			BRANELORTopBar.instance.showTopMost();
		}
		
		anchor = this.GetComponent<UIAnchor>();
		// Announcing through `fireWinOpenOnce` lets a later `show` call skip a second
		// announcement.
		if( !ignoreBackButton ){
			fireWinOpenOnce( );
		}
	}
	
	private void fireWinOpenOnce( ){
		if( openAnnounced ){
			return;
		}
		openAnnounced = true;
		fireWinOpen( );
	}
	
	
	
	/** --------------------------------------------------------------------------------------------------------------
	 * 각종 효과 이벤트 처리
	 * 
	 * @parameter 
	 * @return 
	 / * -------------------------------------------------------------------------------------------------------------
	 */
	protected void OnFadeInUpdate(float amount)
	{
		
		if( pnlMessageBox ){
			pnlMessageBox.alpha = amount;
		}
	}
	
	
	
	/** --------------------------------------------------------------------------------------------------------------
	 * 창 내용 설정
	 * 
	 * @parameter 
	 * @return 
	 / * -------------------------------------------------------------------------------------------------------------
	 */
	public void setText(string title, string body, string positiveBtnTitle, string negativeBtnTitle){
		// Defaults `centerNegative` to false.
		setText( title, body, positiveBtnTitle, negativeBtnTitle, false);
	}
	public void setText(string title, string body, string positiveBtnTitle, string negativeBtnTitle, bool centerNegative)
	{
		
		if( lblTitle  ) {
			lblTitle.text = title;
		}
		
		if( lblBody ) {
			lblBody.text  = body;
		}
		
		// A null or empty positive title hides the positive button.
		if( positiveBtnTitle == null || positiveBtnTitle.Equals( string.Empty ) ){
			if( btnPositive != null ) {
				btnPositive.gameObject.SetActive ( false );
			}
			
		}else{			
			if( btnPositive  && positiveBtnTitle != null ) {
				
				btnPositive.setTitle( positiveBtnTitle );
				
				if( positiveBtnTitle.Equals( string.Empty ) || positiveBtnTitle == null ){
					btnPositive.gameObject.SetActive ( false );
					if( centerNegative  ){
						btnNegative.gameObject.transform.localPosition = 
							new Vector3( 0, btnNegative.gameObject.transform.localPosition.y,  btnNegative.gameObject.transform.localPosition.z); 
					}
					
				}
			}
			
		}
		
		
		
		// A null negative title leaves the negative button visible with its existing title.
		if( btnNegative  && negativeBtnTitle != null){
			
			btnNegative.setTitle( negativeBtnTitle );

			
			// An empty negative title hides the negative button and moves the positive one to x =
			// 0, keeping y and z. `btnPositive` must exist on this path.
			if( negativeBtnTitle.Equals( string.Empty ) || negativeBtnTitle == null ){
				btnNegative.gameObject.SetActive ( false );
				btnPositive.gameObject.transform.localPosition = 
					new Vector3( 0, btnPositive.gameObject.transform.localPosition.y,  btnPositive.gameObject.transform.localPosition.z); 
			}
			
		}
	}	
	
	protected void alertSnd() {
		// An empty `sfx_open` skips the sound.
		if(!sfx_open.Equals(string.Empty)){
			BRANELORSysUtil.playSafe(sfx_open);
		}
	}
	
	// 패럴랙스 문제 때문에 Start에서 안함
	void Update() {
		
		// Runs on the first Update only, and only when the object has a `UIAnchor`.
		if ( !anchored && anchor != null ) {
			anchor.ScreenSizeChanged();
			anchored = true;
		}
	}	
	
	public void fireWinOpen( ){
		
		// Raised only when there is at least one subscriber; each subscriber receives this box.
		if( OnMessageBoxOpen != null ){
			
			OnMessageBoxOpen( this );
		}
		
	}
	
	/// <summary>
	/// Must run as a coroutine. It ends only when a button handler sets `btnPressed`, so the caller
	/// then reads `dialogResult` and usually calls `close`.
	/// </summary>
	public IEnumerator show()
	{
		fireWinOpenOnce( );
		alertSnd();
		btnPressed = false;
		if( !disablePopAnimation ){
			doShowEffect();
		}
		
		while (!btnPressed) {
			yield return null;
		}
	}
	
	/// <summary>
	/// Also ends once `elapsed` passes `duration`; for example, 3 s at 60 fps is about 180 frames.
	/// On a timeout `dialogResult` keeps its current value, which is `positive` if no button ever
	/// set it.
	/// </summary>
	public IEnumerator show(float duration)
	{
		fireWinOpenOnce( );
		
		alertSnd();
		btnPressed = false;
		if(!disablePopAnimation){
		doShowEffect();

		}
		while (!btnPressed && duration > elapsed ) { // 자동으로 닫는 시간
			elapsed += Time.deltaTime;
			yield return null;
		}
		
	}	
	
	
	protected void doShowEffect()
	{
		if( pnlMessageBox ){	
			print("doShowEffect");
			// Fades alpha from 0 to 1 over 0.3 s through `OnFadeInUpdate` while the panel springs
			// up from half size. Then `onDidPopup` is called on this object.
			iTween.ValueTo( gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.3f, "onupdate", "OnFadeInUpdate", "ignoretimescale", true));
			iTween.ScaleFrom( pnlMessageBox.gameObject, 
			                iTween.Hash("scale",  Vector3.one*0.5f, 
			            /*SW:*/ "time", 0.3f, 
			            /*E:*/  "easetype", iTween.EaseType.spring, 
			            /*N:*/  "ignoretimescale", true,	
			            /*E:*/  "oncompletetarget", gameObject, 
			            /*SE*/  "oncomplete", "onDidPopup"
			                ));
		}
	}
	
	
	
	/** --------------------------------------------------------------------------------------------------------------
	 * 창이 닫히기 전 닫을때 사용
	 * 
	 * @parameter 
	 * @return 
	 / * -------------------------------------------------------------------------------------------------------------
	 */
	
	protected void onClickBtnPositive() {
		// Each button handler sets `btnPressed`, which ends the wait in `show`, and records which
		// button was pressed.
		btnPressed = true;
		dialogResult = UIMCS_MESSAGEBOX_RESULT.positive;
	}
	
	protected void onClickBtnThird() {
		btnPressed = true;
		dialogResult = UIMCS_MESSAGEBOX_RESULT.third;	
	}
	
	protected void onClickBtnNegative() {

		btnPressed = true;

		dialogResult = UIMCS_MESSAGEBOX_RESULT.negative;
	}
	
	public void cancelDialog(bool backbutton) {
		// Equivalent to `!backbutton || !ignoreBackButton`: an ordinary cancel always counts as
		// negative, a back-button cancel only when the back button is not ignored.
		if (!backbutton || (backbutton && !ignoreBackButton)) {
		   onClickBtnNegative();
		}
		
	}
	
	public void cancelDialog()
	{
		cancelDialog( false );
	}
	
	// 다이얼로그 종료
	public virtual void close()
	{
		
		// An empty `sfx_close` skips the sound.
		if(!sfx_close.Equals(string.Empty)){
			BRANELORSysUtil.playSafe(sfx_close);
		}
		
		if( !disablePopAnimation ){
			
			// The panel flattens to (0.7, 0, 1) in 0.15 s while alpha fades from 1 to 0 over 0.3
			// s. Destruction waits for the fade to complete.
			iTween.ScaleTo( pnlMessageBox.gameObject, 
			               iTween.Hash("scale", new Vector3( 0.7f, 0.0f,1.0f ), 
			           /*SW:*/ "time", 0.15f, 
			           /*SE:*/ "easetype", iTween.EaseType.easeOutQuad,
			           /*NE:*/ "ignoretimescale",true
			            ));
			
			iTween.ValueTo( gameObject, 
			               iTween.Hash("from", 1, "to", 0, 
			           /*SW:*/ "time", 0.3f, 
			           /*SE:*/ "onupdate", "OnFadeInUpdate",
			           /*SE:*/ "oncomplete", "OnDialogCloseAnimationFinished",
			           /*TE:*/ "ignoretimescale", true
			            ));
		}else{
			// With animation disabled, the box is destroyed at once.
			OnDialogCloseAnimationFinished();
		}
		
	}
	
	/// <summary>
	/// Reached by name from iTween's oncomplete, so renaming it stops the box from being destroyed
	/// after the fade.
	/// </summary>
	void OnDialogCloseAnimationFinished(){
		// Destroy GameObject
		Destroy( this.gameObject );
	}
	
	// 비활성화 됐을때 호출..
	public void OnDisable() {
		
		print("dialog OnDisable");
		// Resetting lets the next enable and show announce the window again. Destroying an active
		// box also passes through here, so the close event fires then too.
		openAnnounced = false;
		if( OnMessageBoxClose != null ){
			OnMessageBoxClose( this );
		}
	}
	
}
