// Stand-in for the mobile backend SDK's NCMBQuery<T> (namespace NCMB): a search of one data store
// class with conditions, order and limit. FindAsync and CountAsync search the local store
// (NCMBLocalStore) instead of the server and answer on the next frame, as a network call would.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace NCMB
{
	public class NCMBQuery<T> where T : NCMBObject
	{
		private readonly string m_className;
		// キー → 等しい値
		private readonly Dictionary<string, object> m_equal = new Dictionary<string, object>();
		// キー → 比較 ("$gt", "$lt") → 値
		private readonly Dictionary<string, Dictionary<string, object>> m_compare = new Dictionary<string, Dictionary<string, object>>();
		// 並べ替えキー ("-" 付きは降順)
		private readonly List<string> m_order = new List<string>();
		private int m_limit = 100;

		public NCMBQuery(string className)
		{
			if (string.IsNullOrEmpty(className)) throw new ArgumentException("className is empty");
			m_className = className;
		}

		// 返す件数の上限 (1～1000、既定 100)。CountAsync には効かない
		public int Limit
		{
			get { return m_limit; }
			set {
				if (value < 1 || value > 1000) throw new ArgumentOutOfRangeException("Limit", "Limit must be between 1 and 1000.");
				m_limit = value;
			}
		}

		public NCMBQuery<T> WhereEqualTo(string key, object value)
		{
			m_compare.Remove(key);
			m_equal[key] = Normalize(value);
			return this;
		}

		public NCMBQuery<T> WhereGreaterThan(string key, object value)
		{
			AddCondition(key, "$gt", value);
			return this;
		}

		public NCMBQuery<T> WhereLessThan(string key, object value)
		{
			AddCondition(key, "$lt", value);
			return this;
		}

		// これまでの並べ替えに代えて key の降順
		public NCMBQuery<T> OrderByDescending(string key)
		{
			m_order.Clear();
			m_order.Add("-" + key);
			return this;
		}

		public void FindAsync(NCMBQueryCallback<T> callback)
		{
			UnityEngine.EngineLoop.Post(() => {
				List<T> found = new List<T>();
				foreach (JObject rec in Search().Take(m_limit)) {
					NCMBObject obj = new NCMBObject(m_className);
					obj.SetRecord(rec);
					found.Add((T)obj);
				}
				// In this stub the error passed is always null, even when the class holds no
				// records, while the SDK's FindAsync asks the server and can pass an NCMBException
				// when the request fails.
				if (callback != null) callback(found, null);
			});
		}

		// 条件に合う全件の数 (Limit によらない)
		public void CountAsync(NCMBCountCallback callback)
		{
			UnityEngine.EngineLoop.Post(() => {
				int count = Search().Count;
				// As with FindAsync here, the count never fails: the error is always null, while
				// the SDK's server request can answer with an NCMBException.
				if (callback != null) callback(count, null);
			});
		}

		private void AddCondition(string key, string op, object value)
		{
			m_equal.Remove(key);
			Dictionary<string, object> ops;
			if (!m_compare.TryGetValue(key, out ops)) {
				ops = new Dictionary<string, object>();
				m_compare[key] = ops;
			}
			ops[op] = Normalize(value);
		}

		// 条件の値もストアから返る型にそろえる (int → long, float → double ...)
		private static object Normalize(object value)
		{
			return NCMBLocalStore.Decode(NCMBLocalStore.Encode(value));
		}

		private List<JObject> Search()
		{
			List<JObject> found = NCMBLocalStore.Records(m_className).FindAll(Matches);
			if (m_order.Count == 0) return found;
			// 同じ値のものは保存順のまま
			return found.OrderBy(r => r, Comparer<JObject>.Create(CompareRecords)).ToList();
		}

		private bool Matches(JObject rec)
		{
			foreach (KeyValuePair<string, object> kv in m_equal) {
				object v = Field(rec, kv.Key);
				if (v == null || kv.Value == null) {
					if (v != kv.Value) return false;
				} else if (Compare(v, kv.Value) != 0) {
					return false;
				}
			}
			foreach (KeyValuePair<string, Dictionary<string, object>> kv in m_compare) {
				object v = Field(rec, kv.Key);
				foreach (KeyValuePair<string, object> op in kv.Value) {
					int? c = Compare(v, op.Value);
					if (c == null) return false;
					if (op.Key == "$gt" && c.Value <= 0) return false;
					if (op.Key == "$lt" && c.Value >= 0) return false;
				}
			}
			return true;
		}

		private int CompareRecords(JObject a, JObject b)
		{
			foreach (string order in m_order) {
				bool descending = order.StartsWith("-");
				string key = descending ? order.Substring(1) : order;
				object va = Field(a, key);
				object vb = Field(b, key);
				// 型が違えば null < 数 < 文字列 < bool < 日時 < その他
				int c = TypeRank(va).CompareTo(TypeRank(vb));
				if (c == 0) c = Compare(va, vb) ?? 0;
				if (c != 0) return descending ? -c : c;
			}
			return 0;
		}

		private static object Field(JObject rec, string key)
		{
			JToken token = rec[key];
			return token == null ? null : NCMBLocalStore.Decode(token);
		}

		private static int TypeRank(object v)
		{
			if (v == null) return 0;
			if (v is long || v is double) return 1;
			if (v is string) return 2;
			if (v is bool) return 3;
			if (v is DateTime) return 4;
			return 5;
		}

		// 比べられない組は null
		private static int? Compare(object a, object b)
		{
			if (a == null || b == null) return null;
			if (a is long && b is long) return ((long)a).CompareTo((long)b);
			if ((a is long || a is double) && (b is long || b is double)) return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
			if (a is string && b is string) return string.CompareOrdinal((string)a, (string)b);
			if (a is bool && b is bool) return ((bool)a).CompareTo((bool)b);
			if (a is DateTime && b is DateTime) return ((DateTime)a).CompareTo((DateTime)b);
			return null;
		}
	}
}
