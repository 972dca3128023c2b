// Stand-in for the mobile backend SDK's NCMBObject (namespace NCMB): one object of a data store
// class, its fields by key. SaveAsync and FetchAsync go to the local store (NCMBLocalStore) instead
// of the server and answer on the next frame, as a network call would.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace NCMB
{
	public class NCMBObject
	{
		private readonly string m_className;
		private readonly Dictionary<string, object> m_fields = new Dictionary<string, object>();

		public NCMBObject(string className)
		{
			if (string.IsNullOrEmpty(className)) throw new ArgumentException("className is empty");
			m_className = className;
		}

		// 保存前は null。設定すると SaveAsync はそのオブジェクトの更新になる
		public string ObjectId { get; set; }

		// 最後に保存・取得したときのサーバーの更新日時
		public DateTime? UpdateDate { get; private set; }

		public object this[string key]
		{
			get { return m_fields[key]; }
			set { m_fields[key] = value; }
		}

		public bool ContainsKey(string key)
		{
			return m_fields.ContainsKey(key);
		}

		public void SaveAsync()
		{
			SaveAsync(null);
		}

		// ObjectId が無ければ新規登録 (id が付く)、あればそのオブジェクトにフィールドを書く
		public void SaveAsync(NCMBCallback callback)
		{
			// 送る内容は呼んだ時点のもの
			string objectId = ObjectId;
			JObject fields = new JObject();
			foreach (KeyValuePair<string, object> kv in m_fields) {
				if (!NCMBLocalStore.IsReserved(kv.Key)) fields[kv.Key] = NCMBLocalStore.Encode(kv.Value);
			}
			UnityEngine.EngineLoop.Post(() => {
				NCMBException error;
				JObject rec = NCMBLocalStore.Save(m_className, objectId, fields, out error);
				if (rec != null) {
					ObjectId = (string)rec["objectId"];
					UpdateDate = NCMBLocalStore.ParseDate((string)rec["updateDate"]);
				}
				if (callback != null) callback(error);
			});
		}

		// ObjectId のオブジェクトをストアから読み直す
		public void FetchAsync(NCMBCallback callback)
		{
			string objectId = ObjectId;
			UnityEngine.EngineLoop.Post(() => {
				JObject rec = string.IsNullOrEmpty(objectId) ? null : NCMBLocalStore.Find(m_className, objectId);
				NCMBException error = null;
				if (rec == null) {
					error = NCMBLocalStore.NotFound();
				} else {
					SetRecord(rec);
				}
				if (callback != null) callback(error);
			});
		}

		// ストアのレコードの内容にする (検索結果・取得)
		internal void SetRecord(JObject rec)
		{
			m_fields.Clear();
			foreach (JProperty p in rec.Properties()) {
				if (!NCMBLocalStore.IsReserved(p.Name)) m_fields[p.Name] = NCMBLocalStore.Decode(p.Value);
			}
			ObjectId = (string)rec["objectId"];
			JValue updateDate = rec["updateDate"] as JValue;
			UpdateDate = updateDate == null || updateDate.Value == null ? (DateTime?)null : NCMBLocalStore.ParseDate(Convert.ToString(updateDate.Value));
		}
	}
}
