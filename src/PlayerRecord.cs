using System;
using UnityEngine;

public class PlayerRecord : MonoBehaviour {
	
	private static PlayerRecord _instance=null;
	public static PlayerRecord Instance{
		get{return _instance;}
	}
	
	/// <summary>
	/// A level is saved as a star character and a day of the year. '0' to '3' are star counts and
	/// '9' marks a locked level.
	/// </summary>
	private class LevelStoreData{
		public char star='9';//locked
		public int lastPlayDay;
		
		public LevelStoreData(){
		}
		
		public string GetStoreStr(){
			// The trailing space separates records, so the joined save string splits on ' ' back
			// into one record per level.
			return string.Empty+star+"#"+lastPlayDay+" ";
		}
		
		public bool ParseStoreStr(string str){
			string[] strParts=str.Split('#');
			if(strParts.Length!=2){
				return false;
			}
			
			// Only the first character of the star part is read; anything after it is ignored.
			star=strParts[0][0];
			if(star!='0'&&star!='1'&&star!='2'&&star!='3'){
				star='9';
				return false;
			}
			
			// int.Parse throws if the day part is not a number.
			lastPlayDay=int.Parse(strParts[1]);
			
			return true;
		}
		
	}
	
	/// <summary>
	/// Indexes run from 0 to mMaxLevelCount+1, so levels can be addressed by their 1-based number.
	/// </summary>
	private LevelStoreData[] mLevelStoreDataArray=new LevelStoreData[GP.mMaxLevelCount+2];
	
	private int mLastPlayingLevel;
	
	private bool mHasLoaded=false;
	private bool mHasRecord=false;
	
	public bool hasGiveDailyGift=false;
	
	private string mIAPCoinStr="CocoaSdkVersion1";
	private string mLevelStoreDataNameStr="UpdateVersion1";
	private string mHasRecordNameStr="PatchCode";
	private string mLastPlayLevelNameStr="BuildVCode";
	private string mLastLoginTimeNameStr="PackagePatchCount";
	private string mBestScoreNameStr="UpdateVersion2";
	private string mHasRatedNameStr="CocoaSdkVersion";
	
	//to avoid unnecessary disk access and str decode, we cache the coin count once accessed
	private int mCoinCount=-1;
	public int mRatedCount;
	public int mBestScore;
	public bool isFirstLoginToday=true;
	
	void Awake(){
		// The first live instance is kept; a later copy does not replace it but still runs Init.
		if(_instance==null||!_instance){
			_instance=this;
		}
		for(int i=0;i<mLevelStoreDataArray.Length;i++){
			mLevelStoreDataArray[i]=new LevelStoreData();
		}
		// Index 0 is no level, so nothing else unlocks it; saving stops at the first locked entry.
		mLevelStoreDataArray[0].star='0';
		DontDestroyOnLoad(gameObject);
		Init ();
	}
	
	void Start(){
	}
	
	//last login time should be updated whenever the game start
	private void UpdateLoginTime(){
		DateTime nowTime=DateTime.Now;
		int newDayOfYear=nowTime.DayOfYear;
		// DayOfYear resets at the new year; the day is compared for equality only.
		SaveDesInt(mLastLoginTimeNameStr,newDayOfYear);
	}
	
	//=====================best score=====================
	
	public void SaveBestScore(){
		SaveDesInt(mBestScoreNameStr,mBestScore);
	}
	
	private void LoadBestScore(){
		mBestScore=GetDesInt(mBestScoreNameStr);
	}
	
	public void SetBestScore(int sc){
		mBestScore=sc;
		SaveBestScore();
	}
	
	//=====================Rated flag=====================
	
	public void SetRated(int val){
		mRatedCount=val;
		SaveRated();
	}
	
	public void SaveRated(){
		SaveDesInt(mHasRatedNameStr,mRatedCount);
	}
	
	private void LoadRated(){
		mRatedCount=GetDesInt(mHasRatedNameStr);
	}
	
	//=======================save player record=====================================
	public void SaveLevelData(){
		string saveStr=string.Empty;
		for(int i=0;i<mLevelStoreDataArray.Length;i++){
			// Saving stops at the first locked entry; index 0 is unlocked in Awake.
			if(mLevelStoreDataArray[i].star=='9'){
				//if a level is locked, any level below that will not be stored
				break;
			}
			
			saveStr+=mLevelStoreDataArray[i].GetStoreStr();
		}
		PlayerPrefs.SetString(mLevelStoreDataNameStr, MyDESClass.EncryptStr(saveStr));
		
		PlayerPrefs.SetInt(mLastPlayLevelNameStr, mLastPlayingLevel);
		
		// Writes the same version string that Init checks, so the record counts as existing on the
		// next start.
		PlayerPrefs.SetString(mHasRecordNameStr, "0.1.6");
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// This method must be called before user read any data from file, to 
	/// make sure data file is initilized.
	/// </summary>
	public void Init(){
		
		string versionStr=PlayerPrefs.GetString(mHasRecordNameStr);
		// When the stored version differs, only rating and best score are reset here; level data
		// and coins are left as they are.
		if(versionStr!="0.1.6"){
			//if current version is different, overwrite and init data
	
			PlayerPrefs.SetString(mHasRecordNameStr, "0.1.6");
			PlayerPrefs.Save();
			
			mRatedCount=0;
			mBestScore=0;
			
			SaveRated();
			SaveBestScore();

		}
		else{
	
			LoadBestScore();
			LoadRated();
			
		}
		
	}
	
	//=============================================================================
	
	public bool IsFirstPlayLevelToday(int level){
		// Any day of the year other than today's counts, also across the new year.
		return mLevelStoreDataArray[level].lastPlayDay!=DateTime.Now.DayOfYear;
	}
	
	public char GetLevelStar(int level){
		return mLevelStoreDataArray[level].star;
	}
	
	public int GetLastPlayingLevel(){
		return mLastPlayingLevel;
	}
	
	public void SetLastPlayingLevel(int level){
		// Out-of-range levels fall back to 1 instead of being rejected.
		if(level>GP.mMaxLevelCount+1||level<=0){
			level=1;
		}
		
		mLastPlayingLevel=level;
	}
	
	/// <summary>
	/// Sets the star of a level, only level after 1 is allowed to modify
	/// </summary>
	public void SetLevelStar(int level,char star){
		
		if(level>GP.mMaxLevelCount+1||level<=0){
			return;
		}
		
		// Any other character is stored as '0', which shows the level as unlocked with no stars.
		if(star=='0'||star=='1'||star=='2'||star=='3'||star=='9')
		{
			mLevelStoreDataArray[level].star=star;
		}	
		else{
			mLevelStoreDataArray[level].star='0';
		}
	}
	
	public void UpdateLevelPlayTime(int level){
		mLevelStoreDataArray[level].lastPlayDay=DateTime.Now.DayOfYear;
	}

	/// <summary>
	/// Loads the player data to memory
	/// </summary>
	public void LoadPlayerRecord(){

	
		string encryStr=PlayerPrefs.GetString(mLevelStoreDataNameStr);
		
		string decryStr=MyDESClass.DecryptStr(encryStr);

		// The trailing space is trimmed, so a full save gives one item per slot; Split always
		// returns at least one element.
		string[] strItems=decryStr.TrimEnd(' ').Split(' ');
		int itemCount=strItems.Length;
		// A save with more records than the array can hold is discarded and overwritten with the
		// current in-memory data.
		if(itemCount==0||itemCount>mLevelStoreDataArray.Length){

			SaveLevelData();
			return;
		}
		
		for(int i=0;i<itemCount;i++){
			// Parsing stops at the first bad record; entries after it keep their defaults.
			if(!mLevelStoreDataArray[i].ParseStoreStr(strItems[i])){
				break;
			}
		}
		
		mLastPlayingLevel=PlayerPrefs.GetInt(mLastPlayLevelNameStr, 1);
		if(mLastPlayingLevel>GP.mMaxLevelCount+1||mLastPlayingLevel<=0){
			mLastPlayingLevel=1;
		}
		
		//play time should not be encrypted, however, in this game the time won't be changed by the user
		int lastLoginTime=GetDesInt(mLastLoginTimeNameStr);
		// Any day of the year other than today's counts as not yet logged in today, also across
		// the new year.
		if(lastLoginTime!=DateTime.Now.DayOfYear){
			//did not play yet
			isFirstLoginToday=true;
		}
		else{
			isFirstLoginToday=false;
		}
		UpdateLoginTime();
		
	}
	
	//===================================================
	public int GetDesInt(string key){
		string desStr=PlayerPrefs.GetString(key,string.Empty);
		if(desStr==string.Empty){
			return 0;
		}
		
		string deStr=MyDESClass.DecryptStr(desStr);
		if(deStr==string.Empty){
			return 0;
		}
		
		// Only the number before the first space is used; the rest of the stored string is
		// ignored.
		string numStr=deStr.Split(' ')[0];
		if(numStr==string.Empty){
			return 0;
		}
		
		int num=0;
		if(int.TryParse(numStr, out num)){
			// Negative or unreadable values all read back as 0.
			if(num<0)
				num=0;
			return num;
		}
		else{
			return 0;
		}
	}
	
	public void SaveDesInt(string key,int val){
		if(val<0)
		{
			val=0;
		}
		// The value is written before the separator, which is the part GetDesInt reads back.
		string tmpStr=(string.Empty+val)+" wfsef3332"+val;
		
		string desStr=MyDESClass.EncryptStr(tmpStr);
		
		PlayerPrefs.SetString(key,desStr);
		
		// Every call flushes PlayerPrefs to disk.
		PlayerPrefs.Save();
	}
	
	//==========================================
	public void UpdateCoinCount(){
		int coinCount=GetDesInt(mIAPCoinStr);
		
		if(coinCount<0)
		{
			coinCount=0;
			
			SaveDesInt(mIAPCoinStr,coinCount);
		}
		
		mCoinCount=coinCount;
	}
	
	public int GetCoinCount(){
		// -1 means not loaded yet; stored values are never negative, so a loaded count is never
		// below zero.
		if(mCoinCount<0){
			UpdateCoinCount();
		}
		return mCoinCount;
	}
	
	public void UseCoin(int count){
		if(count<0){
			count=0;
		}
		
		// The count is read again from storage rather than from the cache, so it matches what is
		// saved.
		int coinCount=GetDesInt(mIAPCoinStr);
		if(coinCount<0)
		{
			coinCount=0;
		}
		
		// Spending more than you own sets the balance to zero instead of failing.
		if(coinCount<count)
		{
			//execption, not enough coin
			coinCount=0;
		}
		else{
			coinCount-=count;
		}
		
		SaveDesInt(mIAPCoinStr,coinCount);
		mCoinCount=coinCount;
	}
	
	public void AddCoin(int count){
		
		int coinCount=GetDesInt(mIAPCoinStr);
		if(coinCount<0)
		{
			coinCount=0;
		}
		
		// count is not clamped, so a negative count lowers the balance; SaveDesInt then stops it
		// going below zero.
		coinCount+=count;
		
		SaveDesInt(mIAPCoinStr,coinCount);
		mCoinCount=coinCount;
	}
	
	public void SetCoin(int count){
		if(count<0){
			count=0;
		}
	
		SaveDesInt(mIAPCoinStr,count);
		mCoinCount=count;
	}
	
	//===========================================
	public void SaveAllLevelStar(){
		SaveLevelData();
	}
	
	public void SaveLastPlayingLevel(){
		
		PlayerPrefs.SetInt(mLastPlayLevelNameStr, mLastPlayingLevel);
		
		PlayerPrefs.Save();
	}
	
	public void SaveAll(){
		SaveLevelData();
	}
}
