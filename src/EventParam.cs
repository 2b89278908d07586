/*
 * Holds named values of mixed types plus one callback, so an event can carry its data and its
 * handler as a single object. Values are stored boxed in one dictionary, and each typed getter
 * converts whatever is stored under the key on the way out.
 */
using System.Collections.Generic;
using System;

public class EventParam
{
	
	//事件回调
	public delegate void EventCallBackHandler(EventParam param);
	/// <summary>
	/// Starts as null and is only replaced through SetCallBack; GetCallBackHandler returns it
	/// without invoking it.
	/// </summary>
	private EventCallBackHandler callBack=null;
	
	//参数
	private Dictionary<string,object> paramDict=new Dictionary<string, object>();
	
	public void SetCallBack(EventCallBackHandler handler){
		callBack=handler;
	}
	
	//***********************************************
	// 添加参数
	//***********************************************
	public void AddString(string strKey,string strVal){
		// Assignment through the indexer replaces an existing key instead of throwing, and every
		// Add method shares this one dictionary, so the last value written for a key wins whatever
		// its type.
		paramDict[strKey]=strVal;
	}
	
	public void AddInt(string strKey,int val){
		paramDict[strKey]=val;
	}
	
	public void AddFloat(string strKey,float val){
		paramDict[strKey]=val;
	}
	
	public void AddDouble(string strKey,double val){
		paramDict[strKey]=val;
	}
	
	public void AddBoolean(string strKey,bool val){
		paramDict[strKey]=val;
	}
	//***********************************************
	
	//***********************************************
	// 获取参数
	//***********************************************
	public EventCallBackHandler GetCallBackHandler(){
		return callBack;
	}
	
	public string GetString(string strKey){
		object obj=null;
		
		// A missing key returns the type's default value (empty string, 0, 0f, false) rather than
		// throwing.
		bool ret=paramDict.TryGetValue(strKey,out obj);
		if(ret==false){
			return string.Empty;
		}
		
		return Convert.ToString(obj);
	}
	
	public int GetInt32(string strKey){
		object obj=null;
		
		bool ret=paramDict.TryGetValue(strKey,out obj);
		if(ret==false){
			return 0;
		}
		
		// Convert lets a key stored as another type be read back, so AddString("n","3") then
		// GetInt32("n") gives 3, while a non-numeric string makes Convert throw.
		return Convert.ToInt32(obj);
	}
	
	public float GetFloat(string strKey){
		object obj=null;
		
		bool ret=paramDict.TryGetValue(strKey,out obj);
		if(ret==false){
			return 0f;
		}
		
		// Reads through double and then narrows, so a stored int 3 comes back as 3f.
		return (float)Convert.ToDouble(obj);
	}
	
	public double GetDouble(string strKey){
		object obj=null;
		
		bool ret=paramDict.TryGetValue(strKey,out obj);
		if(ret==false){
			return 0;
		}
		
		return Convert.ToDouble(obj);
	}
	
	public bool GetBoolean(string strKey){
		object obj=null;
		
		bool ret=paramDict.TryGetValue(strKey,out obj);
		if(ret==false){
			return false;
		}
		
		return Convert.ToBoolean(obj);
	}
	//***********************************************
	
}
