/*
 * Wraps a Unity WWW request that starts in the constructor. It adds a status, error fields, and a
 * retry counter that callers increase with setRetryCntIncrease and read through RetryCnt.
 */
using UnityEngine;
using System;
using System.Text;	//encording
using System.Xml.Serialization;

using System.Security.Cryptography;

public class MCSWWW : UnityEngine.Object{
	
	public WWW www;
	public WWW_STATUS wwwStatus;
	private int retryCnt;
	
	public string err;
	public string err_code;
	public enum WWW_STATUS{
		requesting,
		ok,
		error
	}
	
	public bool reportCriticalByEmail;
	// Use this for initialization
	public MCSWWW(string url)
	{
		retryCnt = 0;
		reportCriticalByEmail = false;
		www = new WWW(url);
	}
	
	public MCSWWW(string url, WWWForm form)
	{
		retryCnt = 0;
		www = new WWW(url, form);
	}
	
	public int RetryCnt{
		get{ return retryCnt;}
	}
	public void setRetryCntIncrease(){
		retryCnt++;
	}

}
