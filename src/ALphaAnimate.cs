/*
 * Fades a renderer's material colour in and then out on a timed schedule, with an optional delayed
 * start for the object's Animation. Start caches the material colour, then starts the motion delay
 * and, if awakeOnPlay is set, the alpha sequence. InitAlphaAnimate enables the renderer, waits
 * animationStartTime and hands off to StartAlphaAnimate. All appear and disappear times are
 * seconds measured from when StartAlphaAnimate begins. At the end the sequence can restart,
 * destroy the GameObject or disable the renderer.
 */
using UnityEngine;
using System.Collections;

public class AlphaAnimate : MonoBehaviour {
	public enum ColorType {
		_TintColor, _Color
	}
	
	public float appearStartTime;
	public float appearEndTime = 1.0f;
	
	public float disappearStartTime = 2.0f;
	public float disappearEndTime = 3.0f;
	public bool awakeOnPlay = true;
	
	public ColorType colorType = ColorType._Color;
	
	public float animationStartTime;
	public float animationMotionStartTime;
	
	public bool renderOffEndTime;
	public bool destory;
	public bool loop;
	
	private Color originalColor;
	private Color hideColor;
	public float hideRate;
	
	
	void Start (){
		// Read before InitMotionAnimate starts, because StartCoroutine runs that coroutine at once
		// up to its first yield and zeroes the alpha, so a later read would cache alpha 0.
		originalColor = renderer.material.GetColor(colorType.ToString());
		
		if(animationMotionStartTime > 0){
			StartCoroutine(InitMotionAnimate());
		}
		
		if(awakeOnPlay){
			StartCoroutine(InitAlphaAnimate());
		}
	}
	
	public IEnumerator InitMotionAnimate(){
		animation.Stop ();
		
		Color _originalColor = renderer.material.GetColor (colorType.ToString());
		
		_originalColor.a = 0.0f;
		
		renderer.material.SetColor (colorType.ToString (), _originalColor);
		yield return new WaitForSeconds(animationMotionStartTime);
		
		animation.Play();
	}
	
	public void SetAlpha(float alphaRate){
		hideColor.a = alphaRate;
		renderer.material.color = hideColor;
	}
	
	public IEnumerator InitAlphaAnimate(){		
		renderer.enabled = true;
		yield return new WaitForSeconds(animationStartTime);
		
		StartCoroutine(StartAlphaAnimate());
	}
	
	
	public IEnumerator StartAlphaAnimate(){
		Color setColor;
		
		hideColor = originalColor;
		
		
		// hideColor keeps the original RGB and takes only the alpha, so the lerps below change
		// transparency alone.
		if( hideRate != 0){
			hideColor.a = hideRate;
		}
		else {
			hideColor.a = 0f;
		}
		
		
		float startTime = Time.time;
		
		// 나타나기 전까지 지연 시간이 있을때 투명하게 해주는 처리
		if(appearStartTime > 0 && appearEndTime != 0){
			renderer.material.color = hideColor;			
			yield return new WaitForSeconds(appearStartTime);
		}

		float currentTime;
		// 나타나기
		if(appearStartTime != appearEndTime){
			do
			{	
				currentTime = Time.time - startTime;
				// With appearStartTime 0 and appearEndTime 1, a frame at 0.5s gives lerpTime 0.5
				// and half of the original alpha; Color.Lerp clamps, so the frame past
				// appearEndTime lands exactly on originalColor.
				float lerpTime = (currentTime - appearStartTime) / (appearEndTime - appearStartTime);
				setColor = Color.Lerp(hideColor, originalColor, lerpTime);
				renderer.material.SetColor(colorType.ToString(), setColor);
				yield return null;
			} while (currentTime < appearEndTime);
		}

		// 사라지기 전까지 지연 시간이 있을 때
		if(appearEndTime != 0){
			// Holds the fully shown colour until disappearStartTime; with the defaults this waits
			// 2 - 1 = 1 second.
			yield return new WaitForSeconds(disappearStartTime - appearEndTime);
		}
		
		// 사라지기
		if(disappearEndTime != disappearStartTime){
			do
			{
				currentTime = Time.time - startTime;	
				// With the defaults 2 and 3, a frame at 2.5s gives lerpTime 0.5, halfway back to
				// hideColor.
				float lerpTime = (currentTime - disappearStartTime) / (disappearEndTime - disappearStartTime);
				setColor = Color.Lerp(originalColor, hideColor, lerpTime);
				renderer.material.SetColor(colorType.ToString(), setColor);
				yield return null;
			} while (currentTime < disappearEndTime);	
		}
		
		//반복
		if(loop){
			// Starts a fresh run with a new startTime, while the destroy and renderer checks below
			// still run for this pass.
			StartCoroutine(StartAlphaAnimate());
		}

		//삭제
		if(destory){
			Destroy(gameObject);
		}

		if(renderOffEndTime){
			renderer.enabled = false;
		}
	}
}
