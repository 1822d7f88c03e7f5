/*
 * Stores any binary-serializable object in PlayerPrefs as a Base64 string and reads it back. Save
 * runs the object through BinaryFormatter into memory, Base64-encodes the bytes and writes them
 * under the key. Load reverses those steps, and Exist only checks for the key.
 */
using System;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

public class ASerialize {

	//===================================================
	public static void Save<T>(string prefKey, T serializableObject)
	{
		
		MemoryStream ms = new MemoryStream();
		
		BinaryFormatter bf = new BinaryFormatter();
		
		bf.Serialize(ms, serializableObject);
		
		string data = Convert.ToBase64String(ms.ToArray());
		
		PlayerPrefs.SetString(prefKey, data);
	}
	
	//===================================================
	public static T Load<T>(string prefKey)
	{
		
		// A missing key returns default(T), which is null for reference types, instead of
		// attempting to deserialize.
		if (!PlayerPrefs.HasKey(prefKey)) return default(T);
		
		
		BinaryFormatter bf = new BinaryFormatter();
		
		string data = PlayerPrefs.GetString(prefKey);
		
		MemoryStream ms = new MemoryStream(Convert.FromBase64String(data));
		
		T t = (T)bf.Deserialize(ms);
		
		return t;
	}

    //===================================================
    public static bool Exist(string prefkey)
    {
        return PlayerPrefs.HasKey(prefkey);
    }
}
