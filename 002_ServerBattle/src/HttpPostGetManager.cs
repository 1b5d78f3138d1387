/*
 * Downloads, caches and uploads player images over HTTP with Unity's WWW, plus a raw JSON POST.
 * Downloads go through DownloadImageOrLoadCache: a fresh file on disk is served from the in-memory
 * texture dictionary or read from disk, and otherwise the image is fetched, written to disk and
 * added to the dictionary. The dictionary holds at most mMaxDicCount entries, and ClearTextureDic
 * removes the ones idle longer than mSaveLimitTime. Uploads take two steps: SendPostWithUrlUidPath
 * builds and stores the form and shows a preview, then OnSendPost sends it, and Reset drops the
 * stored state. Requests carry a token made by GetTokenWithUid.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using LitJson;
using System;

public class HttpPostGetManager : CustomSingleton<HttpPostGetManager> {

	#region Post
	WWWForm form;
	string url;
	System.Action<string> callback;
	/// <summary>
	/// Secret appended to every uid before hashing; read once from row 1 of the SpaceConfig table
	/// when the instance is constructed.
	/// </summary>
	string token = DataListManager.inst.GetData("SpaceConfig", 1).GetString("token");

	[System.Serializable]
	public class HttpPostGetJson {
		public int code;
		public string message;
	}
	#endregion

	/// <summary>
	/// Builds the token for a uid.
	/// </summary>
	/// <returns>The token.</returns>
	/// <param name="uid">Uid.</param>
	public string GetTokenWithUid (string uid) {
		// Hashes uid followed by the configured secret with MD5 and writes the 16 digest bytes as
		// 32 lowercase hex characters. For example, a byte 0x0A becomes "0a".
		string data = string.Format ("{0}{1}", uid, token);
		StringBuilder sb = new StringBuilder ();
		byte[] t = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(data));
		for (int i = 0; i<t.Length; i ++) {
			sb.Append(t[i].ToString("x2"));
		}
		return sb.ToString();
	}

	public Dictionary<string, PhotoInfo> mTextureDic = new Dictionary<string, PhotoInfo>();
	/// <summary>
	/// Defaults only; InitAwake replaces both values with the PlayerPhotoSaveCount and
	/// PlayerPhotoSaveTime rows of GameConfig.
	/// </summary>
	public int mMaxDicCount = 30;
	public float mSaveLimitTime = 60;

	protected override void InitAwake()
	{
		DataList dataList = DataListManager.inst.GetDataList("GameConfig");
		mMaxDicCount = dataList.Get("PlayerPhotoSaveCount").GetInt("default");
		mSaveLimitTime = dataList.Get("PlayerPhotoSaveTime").GetFloat("default");
	}

	public class PhotoInfo{
		public Texture2D texture;
		public DateTime time;
	}

	/// <summary>
	/// The cache path is taken only when the file exists, is young enough and isNewIcon is false. A
	/// negative cacheSeconds accepts any file age. With cacheSeconds 3600 and a file written 600
	/// seconds ago, 600 is within 3600, so the cache is used. Every other case downloads again. The
	/// callback is of type Action&lt;Texture2D&gt;, so it resolves to the texture overload of
	/// SendGet.
	/// </summary>
	public void DownloadImageOrLoadCache(string url, string path, string name, System.Action<Texture2D> callback = null, int cacheSeconds = -1, bool isNewIcon = false){
		string pathName = string.Format("{0}/{1}", path, name);
		if (System.IO.File.Exists (pathName)) {
			if (cacheSeconds < 0 || cacheSeconds >= (DateTime.Now - System.IO.File.GetLastWriteTime(pathName)).TotalSeconds ) {
				if(isNewIcon == false){
					if(mTextureDic.ContainsKey(name)){
						PhotoInfo info = new PhotoInfo();
						Texture2D tx = new Texture2D(1,1);
						mTextureDic.TryGetValue(name, out info);
						tx = info.texture;
						if (callback != null) callback(tx);
						// Touching the entry resets its timestamp, so ClearTextureDic measures
						// idle time rather than age.
						info.time = DateTime.Now;
						mTextureDic[name] = info;
					}else{
						StartCoroutine(LoadTextureCache(name, pathName, callback));
					}
					return;
				}
			}
		}
		StartCoroutine(SendGet(url, path, name, callback));
		return;
	}

	/// <summary>
	/// Turns both the current time and each entry's time into seconds since 1970 and compares them.
	/// An entry last used 100 seconds ago with mSaveLimitTime 60 gives diff 100 &gt; 60 and is
	/// removed. Keys are collected first because a Dictionary cannot be changed while it is being
	/// enumerated.
	/// </summary>
	public void ClearTextureDic(){
		List<string> deteleKeyList = new List<string>();
		DateTime twoTime  = DateTime.Now;
		string timeTwo = CheckTime(twoTime);
		foreach (var item in mTextureDic) {
			double diff = double.Parse(timeTwo) - double.Parse(CheckTime(item.Value.time));
			if(diff > mSaveLimitTime){
				deteleKeyList.Add(item.Key);
			}
		}
		for (int i = 0; i < deteleKeyList.Count; i++) {
			mTextureDic.Remove(deteleKeyList[i]);
		}
	}

	private string CheckTime(DateTime dateTime)
	{
		DateTime time1 = dateTime;
		DateTime startTime = new DateTime(1970, 1, 1);
		TimeSpan ts = time1 - startTime;
		string startTimeStr = ts.TotalSeconds.ToString();
		UnityEngine.Debug.Log("======CheckTime====="+startTimeStr);
		return startTimeStr;
	}

	private void LoadTextureByIO(string name, string path, System.Action<Texture2D> callback = null) {
		string urlPath = "file://" + path;
		FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
		fs.Seek(0, SeekOrigin.Begin);
		byte[] imageBytes = new byte[fs.Length];
		fs.Read(imageBytes, 0, (int)fs.Length);
		fs.Close();
		fs.Dispose();
		fs = null;

		Texture2D tx = new Texture2D(1,1);
		tx.LoadImage(imageBytes);
		if(!mTextureDic.ContainsKey(name)){
			PhotoInfo info = new PhotoInfo();
			info.texture = tx;
			info.time = DateTime.Now;
			if(mTextureDic.Count < mMaxDicCount){
				mTextureDic.Add(name, info);
			}
		}
		if (callback != null) callback(tx);
	}
	private IEnumerator LoadTextureCache(string name, string path, System.Action<Texture2D> callback = null){
		string url = "file://" + path;
		WWW getData = new WWW(url);
		yield return getData;
		if (getData.isDone && getData.error == null){
			Texture2D tex = getData.texture;
			// New entries are added only while the dictionary is below mMaxDicCount. Once it is
			// full, the texture still reaches the callback but is not cached.
			if(!mTextureDic.ContainsKey(name)){
				PhotoInfo info = new PhotoInfo();
				info.texture = tex;
				info.time = DateTime.Now;
				if(mTextureDic.Count < mMaxDicCount){
					mTextureDic.Add(name, info);
				}
			}
			if (callback != null) callback(tex);
		}else{
			UnityEngine.Debug.LogError(getData.error);
		}
	}

	/// <summary>
	/// Texture download. An existing entry is replaced even when the dictionary is full. The
	/// texture is re-encoded as PNG before it is written to disk, so the cached file is a PNG
	/// whatever format was downloaded.
	/// </summary>
	private IEnumerator SendGet(string request, string path, string name, System.Action<Texture2D> callback = null) {
		WWW getData = new WWW (request);
		yield return getData;

		if (getData.error != null) {
			UnityEngine.Debug.LogError (getData.error);
		} else {
			Texture2D tex = getData.texture;
			PhotoInfo info = new PhotoInfo();
			info.texture = tex;
			info.time = DateTime.Now;
			if(!mTextureDic.ContainsKey(name)){
				if(mTextureDic.Count < mMaxDicCount){
					mTextureDic.Add(name, info);
				}
			}else{
				mTextureDic[name] = info;
			}
			byte[] pngData = tex.EncodeToPNG();
			SaveFile(name, path, pngData);
			if (callback != null) callback(tex);
		}
	}

	/// <summary>
	/// Adds uid and token to the query string. The callback is of type Action&lt;string&gt;, so
	/// this call resolves to the byte-saving overload, which passes back the saved file's path.
	/// </summary>
	public void SendGetWithUrlUidSaveWithPathName(string url, string uid, string path, string name, System.Action<string> callback = null) {
		StartCoroutine ( SendGet( string.Format("{0}/?uid={1}&token={2}",url,uid,GetTokenWithUid(uid)), path, name, callback));
	}

	private IEnumerator SendGet(string request, string path, string name, System.Action<string> callback = null) {
		WWW getData = new WWW (request);
		yield return getData;

		if (getData.error != null) {
			UnityEngine.Debug.Log (getData.error);
		} else {
			// Stores the raw response bytes unchanged, unlike the texture overload.
			SaveFile(name, path, getData.bytes);

			if (callback != null) callback(string.Format("{0}/{1}", path, name));
		}
	}

	/// <summary>
	/// Saves the file.
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="path">Path.</param>
	/// <param name="content">Content.</param>
	void SaveFile(string name, string path, byte[] content){
		FileStream fs = null;
		try{
			if(!Directory.Exists(path)){
				Directory.CreateDirectory(path);
			}

			fs=new FileStream(path+"/"+name,FileMode.Create);
			if(fs!=null){
				fs.Write(content,0,content.Length);
				fs.Flush();
			}

			return;
		}catch(System.Exception e){
			UnityEngine.Debug.Log(e.Message);
		}finally{
			if(fs!=null){
				fs.Close();
				fs = null;
			}
		}
	}

	/// <summary>
	/// Send HTTP Post Request.
	/// </summary>
	/// <param name="url">URL.</param>
	/// <param name="uid">Uid.</param>
	/// <param name="filePath">File path.</param>
	/// <param name="callback">Callback.</param>
	public void SendPostWithUrlUidPath(string url, string uid, string filePath, System.Action<string> callback = null) {
		// Must run before OnSendPost. The form, url and callback are kept in fields until that
		// later call uses them.
		byte[] bytes = FileContent(filePath);

		form = new WWWForm ();
		form.AddField ("uid", uid);
		form.AddField ("token", GetTokenWithUid (uid));
		form.AddBinaryData ("file", bytes);
		this.url = url;
		this.callback = callback;

		Texture2D faceIcon = TexttureContent(bytes);
		// The preview is shown from the local file before anything is uploaded.
		Singleton<ChangeIconManager>.inst.FaceIconPreview(faceIcon);
	}

	public void OnSendPost() {
		if (form != null && !string.IsNullOrEmpty (url)) {
			StartCoroutine (SendPost(url, form, callback));
		} else {
			UnityEngine.Debug.LogError("Not OnSendPost!");
		}
	}

	private IEnumerator SendPost(string url, WWWForm wForm, System.Action<string> callback = null) {
		WWW postData = new WWW (url, wForm);

		UnityEngine.Debug.Log ("发送消息");
		yield return postData;
		UnityEngine.Debug.Log ("发送成功");
		UnityEngine.Debug.Log ("Url: " + url);

		if (postData.error != null) {
			UnityEngine.Debug.LogError (postData.error);
		} else {
			if (callback != null) { callback(postData.text); }
		}

		// Only the form is cleared. A second OnSendPost without a new SendPostWithUrlUidPath
		// therefore logs an error, while url and callback survive until Reset.
		form = null;
	}

	public void Reset() {
		form = null;
		url = null;
		callback = null;
	}

	byte[] FileContent(string filePath) {
		// The stream is opened outside the try, so a missing file throws to the caller. Only read
		// errors are caught, and they return null.
		FileStream fs = new FileStream (filePath, FileMode.Open, FileAccess.Read);
		try {
			byte[]buffur=new byte[fs.Length];
			fs.Read(buffur,0,(int)fs.Length);
			return buffur;
		} catch(Exception e){
			UnityEngine.Debug.Log(e.Message);
		}finally{
			if(fs!=null){
				fs.Close();
				fs = null;
			}
		}
		return null;
	}

	Texture2D TexttureContent(byte[] data){
		// LoadImage resizes the texture to the image's own size, so the 168x168 here is just the
		// starting size.
		Texture2D texture = new Texture2D (168, 168, TextureFormat.RGBA32, false);
		texture.LoadImage (data);
		return texture;
	}

	public void KTSendPost(string url, string json){
		// Sends no callback, so the response text does not reach the caller. Only errors are
		// logged.
		StartCoroutine (SendPostJson (url, json));
	}

	private IEnumerator SendPostJson(string url, string json, System.Action<string> callback = null) {
		UnityEngine.Debug.Log ("kt send post json is   " + json);
		// Sends the JSON as a raw UTF-8 body, which makes WWW issue a POST.
		WWW postData = new WWW (url, Encoding.UTF8.GetBytes (json));
		yield return postData;

		if (postData.error != null) {
			UnityEngine.Debug.LogError (postData.error);
		} else {
			if (callback != null) { callback(postData.text); }
		}
	}

}
