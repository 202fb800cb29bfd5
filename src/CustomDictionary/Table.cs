/*
 * Keeps key/value pairs in a serializable list of TPair objects and exposes them through a
 * Dictionary built lazily from that list on the first GetTable call. Edits made through SetValue
 * change only the Dictionary. Apply, which SetTable calls itself, copies the Dictionary back into
 * the list, so the list is what gets serialized.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace CustomDictionary
{
	[Serializable]
	public class TableBase<TKey, TValue, TPair> where TPair : KeyAndValue<TKey, TValue>, new()
	{
		[UnityEngine.SerializeField]
		protected List<TPair> list;
		protected Dictionary<TKey, TValue> table;


		public TableBase()
		{
			list = new List<TPair>();
		}
		/// <summary>
		/// Dictionaryを返す
		/// </summary>
		/// <returns></returns>
		public Dictionary<TKey, TValue> GetTable()
		{
			if (table == null)
			{
				table = ConvertListToDictionary(list);
			}
			return table;
		}
		/// <summary>
		/// Dictionaryをセットする　エディタで行った時はApplyを呼ぶ
		/// </summary>
		/// <param name="_dic"></param>
		public void SetTable(Dictionary<TKey, TValue> _dic)
		{
			table = _dic;
			Apply();
		}
		/// <summary>
		/// keyから値を取得する
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public TValue GetValue(TKey key)
		{
			// A missing key gives default(TValue), for example 0 for int or null for a reference
			// type.
			if (GetTable().Keys.Contains(key))
			{
				return GetTable()[key];
			}
			return default(TValue);
		}
		/// <summary>
		/// 値をセットする
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		public void SetValue(TKey key, TValue value)
		{
			// GetTable runs first so that table is built before the indexer or Add uses it.
			if (GetTable().Keys.Contains(key))
			{
				table[key] = value;
			}
			else {
				table.Add(key, value);
			}
		}
		/// <summary>
		/// リセットする
		/// </summary>
		public void Reset()
		{
			table = new Dictionary<TKey, TValue>();
			list = new List<TPair>();
		}
		/// <summary>
		/// エディタ用Dictionaryをリストに変換する
		/// </summary>
		public void Apply()
		{
			list = ConvertDictionaryToList(table);
		}
		private static Dictionary<TKey, TValue> ConvertListToDictionary(List<TPair> list)
		{
			Dictionary<TKey, TValue> result = new Dictionary<TKey, TValue>();
			foreach (KeyAndValue<TKey, TValue> item in list)
			{
				// Dictionary.Add throws on a duplicate key, so the list must hold unique keys.
				result.Add(item.Key, item.Value);
			}

			return result;
		}
		private static List<TPair> ConvertDictionaryToList(Dictionary<TKey, TValue> table)
		{
			List<TPair> result = new List<TPair>();

			// A null table yields an empty list rather than an exception.
			if (table != null)
			{
				foreach (KeyValuePair<TKey, TValue> item in table)
				{
					TPair pair = new TPair();
					pair.Key = item.Key;
					pair.Value = item.Value;
					result.Add(pair);
				}
			}

			return result;
		}
	}
	/// <summary>
	/// 単純なキーと、値のクラス
	/// </summary>
	/// <typeparam name="TKey"></typeparam>
	/// <typeparam name="TValue"></typeparam>
	[Serializable]
	public class KeyAndValue<TKey, TValue>
	{
		public TKey Key;
		public TValue Value;
	}
}
