// Stand-in for the NCMB SDK's NCMBObject and NCMBException: a data object saved to the in-process NCMBStore.
using System;
using System.Collections.Generic;

namespace NCMB
{
	public class NCMBException : Exception { }

	public class NCMBObject
	{
		readonly Dictionary<string, object> m_Data = new Dictionary<string, object>();

		public string ClassName { get; private set; }
		public string ObjectId { get; set; }
		public DateTime? CreateDate { get; internal set; }
		public DateTime? UpdateDate { get; internal set; }

		public NCMBObject(string className)
		{
			ClassName = className;
		}

		public object this[string key]
		{
			get { return m_Data[key]; }
			set { m_Data[key] = value; }
		}

		// A field as queries see it: the stored value, or the object's id and dates under their REST names.
		internal object Field(string key)
		{
			switch (key)
			{
				case "objectId": return ObjectId;
				case "createDate": return CreateDate;
				case "updateDate": return UpdateDate;
			}
			object value;
			return m_Data.TryGetValue(key, out value) ? value : null;
		}

		internal NCMBObject Clone()
		{
			var copy = new NCMBObject(ClassName) { ObjectId = ObjectId, CreateDate = CreateDate, UpdateDate = UpdateDate };
			foreach (var pair in m_Data) copy.m_Data[pair.Key] = pair.Value;
			return copy;
		}

		public void SaveAsync()
		{
			SaveAsync(null);
		}

		// Inserts or updates this object in the store now; the callback comes on the next frame.
		public void SaveAsync(NCMBCallback callback)
		{
			if (NCMBStore.Offline) return;
			NCMBStore.Save(this);
			NCMBStore.Answer(() => { if (callback != null) callback(null); });
		}
	}
}
