/*
 * Shows message boxes and account prompts from a singleton MonoBehaviour, and copies server
 * response values into objects by reflection. Each prompt builds a box from a named UI panel,
 * waits for its show() coroutine, reads dialogResult where the choice matters, then closes the
 * box. The email-confirmation and password-reset flows send a request through
 * AllabexCloud.instance only when the positive button is chosen. On success they open the next
 * prompt, and on failure they show a localized error alert.
 */
using UnityEngine;
using System.Collections;
using P31RestKit;
using System.Collections.Generic;
using DorroRix;
using System.Reflection;
using System.Linq;
using System;

namespace PriveNia {
public  class AllabexCloudUtil :  DorroRix.MonoSingletonBase<AllabexCloudUtil>  {
	public static void alert( string body ) {
		AllabexCloudUtil.instance.showAlert(string.Empty, body);
	}

	public static void alert( string title, string body ) {
		AllabexCloudUtil.instance.showAlert(title, body);
	}

	public void showAlert( string title, string body ) {
		StartCoroutine(beginAlert(title, body));
	}

	/// <summary>
	/// The OK label is localized and the negative label is left empty; nothing is read back from
	/// the box before it closes.
	/// </summary>
	public IEnumerator beginAlert( string title, string body ) {
		UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>( "Panel Allabex Cloud Messagebox");
		box.setText( title, body, TextManager.GetText( "DIALOG_OK"), string.Empty);
		yield return StartCoroutine(box.show());
		box.close();
	}

	public static void setLoading( bool loading  ) {
		KKHomeTools.setLoading(loading);
	}

	/// <summary>
	/// Returns the box without showing it; the caller runs show(), reads dialogResult and closes
	/// the box.
	/// </summary>
	public static UIMCSMessageBox createMsgBox( string title, string body, string btnPositiveTitle, string btnNegativeTitle  ) {
		UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>( "Panel Allabex Cloud Messagebox");
		box.setText( title, body, btnPositiveTitle, btnNegativeTitle);
		return box;
	}



	/// <summary>
	/// Copies each public field of T named by a key in data into obj and returns obj. String fields
	/// are assigned directly, and int, long, double and float fields are parsed from strings, so
	/// data["score"] = "42" sets an int field score to 42. Fields of other types are skipped, null
	/// values only log a warning, and absent keys log an error and keep the field's current value.
	/// </summary>
	public static T loadField<T>( T obj, Hashtable data ) where T : class, new() {

		ResultLogger.logObject( data );

		// utilized data present in hashtable by matching their fields
		var fl = from f in typeof(T).GetFields() where f.IsPublic select f;
		foreach( FieldInfo f in fl ) {
			if( data.ContainsKey( f.Name ) ) {
				if( data[ f.Name ] == null ) {
					Debug.LogWarning ( f.Name + " is null");
				} else if( f.FieldType == typeof(System.String ) ) {
					f.SetValue( obj, data[f.Name] as System.String );
				} else if( f.FieldType == typeof(System.Int32 ) ) {
					// A value that is not a numeric string makes Parse throw out of the method,
					// and the fields after it stay unset.
					f.SetValue( obj, int.Parse((data[f.Name] as System.String)) );
				} else if( f.FieldType == typeof(System.Int64 ) ) {
					f.SetValue( obj, long.Parse((data[f.Name] as System.String ) ));
				} else if( f.FieldType == typeof(System.Double ) ) {
					f.SetValue( obj, double.Parse((data[f.Name] as System.String ) ));
				} else if( f.FieldType == typeof(System.Single ) ) {
					f.SetValue( obj, Single.Parse((data[f.Name] as System.String ) ));

				}
			} else {
				Debug.LogError( f.Name + " is missing in server response" );
			}
		}
		return obj;
	}


	public void promptCheckEmailToContinue() {
		StartCoroutine(copromptCheckEmailToContinue() );
	}

	/// <summary>
	/// Waits only for the signup-complete panel to be dismissed; its result is ignored.
	/// </summary>
	IEnumerator copromptCheckEmailToContinue() {
		UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>( "Panel Allabex Cloud signup complete");
		yield return StartCoroutine(box.show());
		box.close();

	}
	


	public void promptCheckEmailToFindPassword() {
		AllabexCloudUtil.alert( TextManager.GetText( "ALLABEX_CLOUD_REGISTRATION_COMPLETE_CHECK_EMAIL_TO_FIND_PASSWORD" ) );
	}

	public void promptConfirmEmail() {
		StartCoroutine( coPromptConfirmEmail() );
	}

	public IEnumerator coPromptConfirmEmail() {

		UIMCSMessageBox box = BRANELORSysUtil.createUI<UIMCSMessageBox>( "Panel Allabex Cloud signup resend email");
		yield return StartCoroutine(box.show());
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		box.close();

		if( result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.UIMCSMSG_BTN_POSITIVE ) {
			print ( "request resend email" );
			// Success opens the signup-complete panel; failure builds a localized message from the
			// server's error id and description.
			AllabexCloud.instance.doRequestResendConfirmEmail( AllabexCloudUser.Me.sid,
			   ( Hashtable r ) => {
				   promptCheckEmailToContinue();
			   },
			   ( string  err_id, string err_desc ) => {
					AllabexCloudUtil.alert( TextManager.GetText( "SORRY_TITLE" ), 
						AllabexCloud.getLocalizedErrorString(err_id, err_desc) );
			   }
				);
		}
	}


	public void tryFindPassword( string name ) {
		StartCoroutine( coTryFindPassword( name ) );
	}

	public IEnumerator coTryFindPassword( string name ) {

		// Only a YES button is labelled; any other result sends no request.
		UIMCSMessageBox box = AllabexCloudUtil.createMsgBox(
			TextManager.GetText( "ALLABEX_CLOUD_TITLE" ),		// create our logo message box with localized text
		TextManager.GetText( "ALLABEX_CLOUD_CONFIRM_FIND_PASSWORD_EMAIL" ),
		TextManager.GetText( "YES" ),
		string.Empty );

		yield return StartCoroutine(box.show());
		UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT result = box.dialogResult;
		box.close();


		if( result == UIMCSMessageBox.UIMCS_MESSAGEBOX_RESULT.UIMCSMSG_BTN_POSITIVE ) {
			print ( "request resend email" );
			AllabexCloud.instance.doRequestFindPasswordEmail( name,
			   ( Hashtable r ) => {
				   promptCheckEmailToFindPassword();
			   },
			   ( string  err_id, string err_desc ) => {
					AllabexCloudUtil.alert( TextManager.GetText( "SORRY_TITLE" ), 
						AllabexCloud.getLocalizedErrorString(err_id, err_desc) );
			   }
				);
		}

	}

}
}
