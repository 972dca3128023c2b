// Stand-in only (the SDK has no such type): the local store that takes the place of the mobile
// backend's server for the NCMB stand-ins. Every object of every class is kept in one JSON file,
// ncmb_local_store.json in the folder of the setting GAME_SERVER_DIR (one server that several data
// folders share, as devices share the real one), else in Application.persistentDataPath:
//   { "ClassName": [ { "objectId": "...", "createDate": "2024-01-02T03:04:05.678Z",
//                      "updateDate": "...", "field": value, ... }, ... ], ... }
// Values are stored as the SDK sends them: numbers, strings, bools, arrays (any list or array,
// multi-dimensional ones flattened), objects, and dates as { "__type": "Date", "iso": "..." }.
// They come back as the SDK returns them: long, double, string, bool, ArrayList,
// Dictionary<string, object>, DateTime. The file is read at each request and written at each save.
// With no file yet, the store holds what the server holds before any player connects: the
// operator's records in ServerRecords.json beside this file (built into the assembly), same format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NCMB
{
	internal static class NCMBLocalStore
	{
		public const string FileName = "ncmb_local_store.json";
		private const string ServerRecordsName = "NCMB.ServerRecords.json";
		private const string DateFormat = "yyyy-MM-dd'T'HH:mm:ss.fff'Z'";
		private const string IdChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
		private static readonly object s_lock = new object();
		private static readonly Random s_random = new Random();

		private static string FilePath
		{
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_SERVER_DIR");
				return Path.Combine(string.IsNullOrEmpty(dir) ? UnityEngine.Application.persistentDataPath : dir, FileName);
			}
		}

		// サーバーが持つキー (フィールドではない)
		public static bool IsReserved(string key)
		{
			return key == "objectId" || key == "createDate" || key == "updateDate" || key == "acl";
		}

		public static NCMBException NotFound()
		{
			return new NCMBException("No data available.");
		}

		// クラスの全レコードの写し (保存順)
		public static List<JObject> Records(string className)
		{
			lock (s_lock)
			{
				List<JObject> list = new List<JObject>();
				JArray records = Load()[className] as JArray;
				if (records != null) {
					foreach (JToken rec in records) {
						if (rec is JObject) list.Add((JObject)rec);
					}
				}
				return list;
			}
		}

		public static JObject Find(string className, string objectId)
		{
			foreach (JObject rec in Records(className)) {
				if (IdOf(rec) == objectId) return rec;
			}
			return null;
		}

		// objectId が無ければ新しい id で登録、あればそのレコードにフィールドを書く。保存したレコードを返す
		public static JObject Save(string className, string objectId, JObject fields, out NCMBException error)
		{
			lock (s_lock)
			{
				error = null;
				JObject root = Load();
				JArray records = root[className] as JArray;
				if (records == null) {
					records = new JArray();
					root[className] = records;
				}
				string now = DateTime.UtcNow.ToString(DateFormat, CultureInfo.InvariantCulture);
				JObject rec = null;
				if (string.IsNullOrEmpty(objectId)) {
					rec = new JObject();
					rec["objectId"] = NewId(records);
					rec["createDate"] = now;
					records.Add(rec);
				} else {
					foreach (JToken r in records) {
						if (r is JObject && IdOf((JObject)r) == objectId) rec = (JObject)r;
					}
					if (rec == null) {
						error = NotFound();
						return null;
					}
				}
				foreach (JProperty p in fields.Properties()) {
					rec[p.Name] = p.Value.DeepClone();
				}
				rec["updateDate"] = now;
				Write(root);
				return (JObject)rec.DeepClone();
			}
		}

		// 送る値を JSON に (SDK と同じく、配列・リストは要素を順に並べる)
		public static JToken Encode(object value)
		{
			if (value == null) return JValue.CreateNull();
			if (value is string) return new JValue((string)value);
			if (value is bool) return new JValue((bool)value);
			if (value is float) return new JValue(double.Parse(((float)value).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
			if (value is double || value is decimal) return new JValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
			if (value is int || value is long || value is short || value is byte || value is sbyte || value is uint || value is ushort) {
				return new JValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
			}
			if (value is DateTime) {
				JObject date = new JObject();
				date["__type"] = "Date";
				date["iso"] = ((DateTime)value).ToUniversalTime().ToString(DateFormat, CultureInfo.InvariantCulture);
				return date;
			}
			if (value is IDictionary) {
				JObject obj = new JObject();
				foreach (DictionaryEntry e in (IDictionary)value) {
					obj[Convert.ToString(e.Key, CultureInfo.InvariantCulture)] = Encode(e.Value);
				}
				return obj;
			}
			if (value is IEnumerable) {
				JArray array = new JArray();
				foreach (object item in (IEnumerable)value) {
					array.Add(Encode(item));
				}
				return array;
			}
			return new JValue(Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		// 受け取った JSON を SDK の返す型に
		public static object Decode(JToken token)
		{
			switch (token.Type) {
			case JTokenType.Integer:
				return token.Value<long>();
			case JTokenType.Float:
				return token.Value<double>();
			case JTokenType.String:
				return token.Value<string>();
			case JTokenType.Boolean:
				return token.Value<bool>();
			case JTokenType.Array:
				ArrayList list = new ArrayList();
				foreach (JToken item in (JArray)token) {
					list.Add(Decode(item));
				}
				return list;
			case JTokenType.Object:
				JObject obj = (JObject)token;
				JValue type = obj["__type"] as JValue;
				JValue iso = obj["iso"] as JValue;
				if (type != null && "Date".Equals(type.Value) && iso != null) return ParseDate(Convert.ToString(iso.Value, CultureInfo.InvariantCulture));
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JProperty p in obj.Properties()) {
					dict[p.Name] = Decode(p.Value);
				}
				return dict;
			default:
				return null;
			}
		}

		// サーバーの日時 (UTC) を端末の時刻で
		public static DateTime ParseDate(string iso)
		{
			return DateTime.Parse(iso, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal).ToLocalTime();
		}

		private static string IdOf(JObject rec)
		{
			JValue id = rec["objectId"] as JValue;
			return id == null ? null : Convert.ToString(id.Value, CultureInfo.InvariantCulture);
		}

		private static string NewId(JArray records)
		{
			while (true) {
				char[] id = new char[16];
				for (int i = 0; i < id.Length; i++) {
					id[i] = IdChars[s_random.Next(IdChars.Length)];
				}
				string s = new string(id);
				bool used = false;
				foreach (JToken r in records) {
					if (r is JObject && IdOf((JObject)r) == s) used = true;
				}
				if (!used) return s;
			}
		}

		// ストアのファイル、まだ無ければサーバーが最初から持つ記録
		private static JObject Load()
		{
			string path = FilePath;
			Stream stream = File.Exists(path) ? File.OpenRead(path) : typeof(NCMBLocalStore).Assembly.GetManifestResourceStream(ServerRecordsName);
			using (JsonTextReader reader = new JsonTextReader(new StreamReader(stream))) {
				// 日付らしい文字列も文字列のまま
				reader.DateParseHandling = DateParseHandling.None;
				return JObject.Load(reader);
			}
		}

		private static void Write(JObject root)
		{
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			string tmp = path + ".tmp";
			File.WriteAllText(tmp, root.ToString(Formatting.Indented));
			File.Move(tmp, path, true);
		}
	}
}
