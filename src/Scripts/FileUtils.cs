using System;
using UnityEngine;
using System.IO;

public class FileUtils {
	
	public FileUtils() {
		
	}
	
	// just for test
	public static void Test() {
		// Writes a UTF-8 text file to persistentDataPath and logs what reads back.
		string path = Application.persistentDataPath + "/BB.txt";
		File.WriteAllText(path, "保佑这个也能读取成功啊~~hello??", System.Text.Encoding.UTF8);
		Debug.Log("==========="+File.ReadAllText(path, System.Text.Encoding.UTF8));
	}
	
	public static string GetStreamingAssetsPath() {
		if(Application.platform == RuntimePlatform.Android) {
			return Application.dataPath + "/assets/";
		} else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			return Application.dataPath + "/Raw/";
		} else {
			return Application.dataPath + "/DownloadFiles/";
		}
	}
	
	public static string GetStreamingAssetsWWWURL() {
		if(Application.platform == RuntimePlatform.Android) {
			return "jar:file://" + Application.dataPath + "!/assets/";
		} else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			return "file://" + Application.dataPath + "/Raw/";
		} else {
			return "file://" + Application.dataPath + "/DownloadFiles/";
		}
	}
	
	public static void MoveFile(string fileA, string fileB) {
		try {
			if(!File.Exists(fileA)) {
				return;
			}
			
			// The existing target is deleted first because the two-argument File.Move and
			// File.Copy throw when the destination exists.
			if(File.Exists(fileB)) {
				DeleteFile(fileB);
			}

			// The read-only flag is cleared on the source before it is moved.
			FileAttributes attributes = File.GetAttributes(fileA);
			if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
				attributes = attributes & ~FileAttributes.ReadOnly;
				File.SetAttributes(fileA, attributes);
			}
			
			File.Move(fileA, fileB);
		} catch(Exception e) {
			// Failures are only logged, so callers cannot tell whether the move happened.
			Debug.Log(e.StackTrace);
		}
	}
	
	public static void CopyFile(string fileA, string fileB) {
		try {
			if(!File.Exists(fileA)) {
				Debug.Log("file A is not exist"+fileA);
				return;
			}
			
			if(File.Exists(fileB)) {
				DeleteFile(fileB);
			}

			FileAttributes attributes = File.GetAttributes(fileA);
			if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
				attributes = attributes & ~FileAttributes.ReadOnly;
				File.SetAttributes(fileA, attributes);
			}
			
			File.Copy(fileA, fileB);
		} catch(Exception e) {
			Debug.Log(e.StackTrace);
		}
	}
	
	public static void DeleteFile(string fileFullName) {
		try {
			if(!File.Exists(fileFullName)) {
				return;
			}

			FileAttributes attributes = File.GetAttributes(fileFullName);
			if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
				attributes = attributes & ~FileAttributes.ReadOnly;
				File.SetAttributes(fileFullName, attributes);
			}
			
			File.Delete(fileFullName);
		} catch(Exception e) {
			Debug.Log(e.StackTrace);
		}
	}
	
	public static void SaveFile(string filePath, byte[] buffer){
		try {
			// File.Create replaces any existing file at this path.
			Stream stream = File.Create(filePath);
			stream.Write(buffer, 0, buffer.Length);
			stream.Close();
		}catch(Exception e) {
			Debug.Log(e.StackTrace);
		}
	}
	
	public static bool CheckFileExist(string filePath) {
		if(!File.Exists(filePath)) {
			return false;
		}
		return true;
	}
}
