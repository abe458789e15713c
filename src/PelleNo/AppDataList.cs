/*
 * Keeps a list of app key records (consumer key, secret key, action id, debug flag, name) and
 * stores it with BinaryFormatter in playerInfo.dat under Application.persistentDataPath. The
 * static appDataLoadList is the shared working copy. LoadAppData fills it from disk, SaveAppData
 * inserts into it or updates it according to saveType and editAppData, and save writes it back.
 * Start links the inspector-set appKeyList as defaultCacheEditorAppKeyList, so a save with an
 * empty working list adds those defaults first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace PelleNo
{
	public class AppDataList : MonoBehaviour {
		
		/// <summary>
		/// Set by the caller before SaveAppData; NONE writes the working list without adding or
		/// replacing anything.
		/// </summary>
		public static SaveType saveType = SaveType.NONE;
		public enum SaveType
		{
			NONE,
			INSERT,
			UPDATE,
		};
		
		[Serializable]
		public class AppData
		{
			[SerializeField]
			private string consumerKey;
			[SerializeField]
			private string secretKey;
			[SerializeField]
			private string actionId;
			[SerializeField]
			private bool debugMode;
			[SerializeField]
			private string appName;
			public string ConsumerKey {get{return consumerKey;}set{consumerKey = value;}}
			public string SecretKey {get{return secretKey;}set{secretKey = value;}}
			public string ActionId {get{return actionId;}set{actionId = value;}}
			public bool DebugMode {get{return debugMode;}set{debugMode = value;}}
			public string AppName {get{return appName;}set{appName = value;}}
		}
		[SerializeField]
		private List<AppData> appKeyList = new List<AppData>();
		public List<AppData> AppKeyList{get{return this.appKeyList;}}
		
		private static List<AppData> appDataLoadList = new List<AppData> ();
		/// <summary>
		/// The record picked for editing or deletion. UPDATE matches it by ConsumerKey, and
		/// deletion matches it by reference.
		/// </summary>
		public static AppData editAppData = new AppData();
		
		public static void SaveAppData(List<AppData> list)
		{
			// Adds the scene's default keys to an empty working list before the insert, so 2
			// defaults plus 1 inserted record write 3 entries.
			if (appDataLoadList.Count <= 0 && defaultCacheEditorAppKeyList != null)
			{
				appDataLoadList.AddRange (defaultCacheEditorAppKeyList);
			}
			
			
			
			if (saveType == SaveType.INSERT) {
				appDataLoadList.AddRange (list);
			} else if (saveType == SaveType.UPDATE) {
				// Replaces the first entry whose ConsumerKey equals editAppData's with the first
				// element of list, then returns, so at most one slot changes. An empty list or no
				// match leaves the working list as it was.
				new Action(()=>{
					int i = 0;
					
					foreach (var pair in appDataLoadList) {
		
						if (pair.ConsumerKey == editAppData.ConsumerKey) {
							foreach (var storeListPair in list) {
								appDataLoadList [i] = storeListPair;
								return;
							}
						}
						i++;
					}
				})();
			}
			
			save (appDataLoadList);
		}
		
		public static List<AppData> LoadAppData()
		{
			
			// With no file, the current working list is returned unchanged. Content that is not a
			// List<AppData> gives null from the as cast, and that null replaces the working list.
			if (File.Exists (GetSavePath())) {
				using (FileStream file = new FileStream (GetSavePath(), FileMode.Open, FileAccess.Read))
				{
					BinaryFormatter bf = new BinaryFormatter ();
					bf.Binder = new AppDataBinder ();
					appDataLoadList = bf.Deserialize (file) as List<AppData>;
				}
			}
			
			return appDataLoadList;
		}
		
		sealed class AppDataBinder : SerializationBinder
		{
			/// <summary>
			/// Deserialization accepts only these three types, matched by full name. Any other type
			/// named in the stream throws SerializationException.
			/// </summary>
			static readonly Type[] allowedTypes = { typeof(List<AppData>), typeof(AppData), typeof(AppData[]) };
			
			public override Type BindToType (string assemblyName, string typeName)
			{
				foreach (Type allowedType in allowedTypes) {
					if (allowedType.FullName == typeName) {
						return allowedType;
					}
				}
				throw new SerializationException ("Unexpected type: " + typeName);
			}
		}
		
		
		private static string GetSavePath ()
		{
			return Application.persistentDataPath + "/playerInfo.dat";
		}
		
		public static void ClearEditAppData(){
			editAppData = new AppData();
		}
		
		public static void ListDeleteFromEditAppData()
		{
			// Removes by reference, so editAppData must be an instance taken from the working
			// list; otherwise nothing is removed, but the file is still rewritten.
			appDataLoadList.Remove (editAppData);
			save (appDataLoadList);
		}
		
		static void save(List<AppData> list)
		{
			// FileMode.Create truncates any existing file, so each save replaces the whole stored
			// list.
			using (FileStream file = new FileStream (GetSavePath (), FileMode.Create, FileAccess.ReadWrite))
			{
				BinaryFormatter bf = new BinaryFormatter ();
				bf.Serialize (file, list);
			}
			
		}
		public static List<AppData> defaultCacheEditorAppKeyList = null;

		void Start(){
			// Assigns the same list instance, so later changes to appKeyList also show through the
			// default cache.
			defaultCacheEditorAppKeyList = appKeyList;
		}
		
		public void ClearAppKeyList(){
			appKeyList.Clear();
		}
		public void AddAppKeyList(AppData appData){
			appKeyList.Add (appData);
		}
		
		/// <summary>
		/// Holds a method name, a label and arguments for a button tied to a field; this class only
		/// stores them.
		/// </summary>
		[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
		public sealed class ButtonAttribute : PropertyAttribute
		{
			public ButtonAttribute(string function, string name, params object[] parameters)
			{
				this.Function = function;
				this.Name     = name;
				this.Parameters = parameters;
			}
			
			public string Function { get; private set; }
			public string Name     { get; private set; }
			public object[] Parameters { get; private set; }
		}
		
		[ButtonAttribute("EditorKeySave", "AddEditorKeyReflection")]
		public int EditorKeySaveButton;
		public void EditorKeySave()
		{
			Debug.Log("LocalsaveAppKeyList");
			// Appends the inspector keys to whatever is loaded and writes the result, so each
			// press adds them again.
			var list = LoadAppData();
    		list.AddRange(appKeyList);
			save (list);
		}
	}
}
