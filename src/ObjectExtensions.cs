/*
 * Adds two extension methods to every object. WithComma formats a value with thousands separators,
 * and DeleteBOM strips a leading UTF-8 byte order mark from the value's string form. If either one
 * throws, it logs an error and returns plain ToString.
 */
using UnityEngine;


public static class ObjectExtensions {



	//カンマ区切り
	public static string WithComma(this object self)
	{
		try {
			// For example, 1234567 gives "1,234,567" and 0 gives "0"; the separator follows the
			// current culture. A value that is not IFormattable, such as a string, is output
			// unchanged.
			return string.Format("{0:####,##0}", self);
		} catch {
			Debug.LogError ("カンマ区切りに失敗しました!");
			return self.ToString ();
		}
	}



	//BOMの削除を行う
	public static string DeleteBOM(this object self){
		try{
			string result = self.ToString();

			//BOM付きであればBOMを削除
			byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(self.ToString());
			// These are the three UTF-8 bytes of a byte order mark. A string shorter than three
			// bytes throws on the index, and the catch returns it unchanged.
			if(byteArray[0].ToString() == "239" && byteArray[1].ToString() == "187" && byteArray[2].ToString() == "191"){
				byte[] newByteArray = new byte[byteArray.Length -3];
				System.Array.Copy(byteArray,3,newByteArray,0,byteArray.Length-3);
				result = System.Text.Encoding.UTF8.GetString(newByteArray);
			}
			return result;

		}catch{
			Debug.LogError("BOM削除処理でエラーが発生しました!");
			return self.ToString();
		}




	}



}
