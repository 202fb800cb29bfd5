// Stand-in for the NCMB SDK's NCMBQuery<T>: conditions, orders and limit computed over the in-process NCMBStore.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NCMB
{
	public class NCMBQuery<T> where T : NCMBObject
	{
		readonly string m_ClassName;
		readonly List<Func<NCMBObject, bool>> m_Where = new List<Func<NCMBObject, bool>>();
		readonly List<KeyValuePair<string, bool>> m_Order = new List<KeyValuePair<string, bool>>(); // key, descending

		// Most objects FindAsync answers (the service's default is 100).
		public int Limit { get; set; }

		public NCMBQuery(string className)
		{
			m_ClassName = className;
			Limit = 100;
		}

		public void WhereEqualTo(string key, object value) { m_Where.Add(o => Compare(o.Field(key), value) == 0); }
		public void WhereNotEqualTo(string key, object value) { m_Where.Add(o => Compare(o.Field(key), value) != 0); }

		public void OrderByAscending(string key) { m_Order.Clear(); AddAscendingOrder(key); }
		public void AddAscendingOrder(string key) { m_Order.Add(new KeyValuePair<string, bool>(key, false)); }
		public void AddDescendingOrder(string key) { m_Order.Add(new KeyValuePair<string, bool>(key, true)); }

		// Numbers compare by value whatever their type, dates by time, the rest by their text; null is lowest.
		static int Compare(object a, object b)
		{
			if (a == null || b == null) return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
			if (a is DateTime && b is DateTime) return ((DateTime)a).CompareTo((DateTime)b);
			return string.CompareOrdinal(Convert.ToString(a), Convert.ToString(b));
		}

		static bool IsNumber(object v)
		{
			return v is int || v is long || v is double || v is float || v is short || v is byte || v is decimal;
		}

		List<NCMBObject> Matches()
		{
			var list = NCMBStore.Class(m_ClassName).Where(o => m_Where.All(w => w(o))).ToList();
			// Stable sort by each order in turn, most significant first.
			var comparer = Comparer<NCMBObject>.Create((x, y) =>
			{
				foreach (var order in m_Order)
				{
					int c = Compare(x.Field(order.Key), y.Field(order.Key));
					if (c != 0) return order.Value ? -c : c;
				}
				return 0;
			});
			return list.OrderBy(o => o, comparer).ToList();
		}

		// Answers copies of the matching objects on the next frame.
		public void FindAsync(NCMBQueryCallback<T> callback)
		{
			List<T> result = Matches().Take(Limit).Select(o => (T)o.Clone()).ToList();
			NCMBStore.Answer(() => callback(result, null));
		}

		// Answers the number of matching objects (Limit does not apply) on the next frame.
		public void CountAsync(NCMBCountCallback callback)
		{
			int count = Matches().Count;
			NCMBStore.Answer(() => callback(count, null));
		}
	}
}
