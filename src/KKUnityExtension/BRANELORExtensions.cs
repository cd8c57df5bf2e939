/*
 * Extension methods that set the text of the first `UILabel` found on or under an NGUI button, for
 * both image and plain buttons. They do nothing when no label is found.
 */
using UnityEngine;

namespace KKUnityExtension
{
	static class BRANELORExtensions
	{
		public static void setTitle( this UIImageButton btn, string text ){
			UILabel lblTitle = btn.transform.GetComponentInChildren<UILabel>();
			if( lblTitle != null ){
				lblTitle.text = text;
			}
		}
		
		public static void setTitle( this UIButton btn, string text ){
			UILabel lblTitle = btn.transform.GetComponentInChildren<UILabel>();
			if( lblTitle != null ){
				lblTitle.text = text;
			}
		}
		
		
	}
}
