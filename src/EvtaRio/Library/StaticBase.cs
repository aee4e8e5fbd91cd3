using System;
using System.Collections.Generic;
using System.Reflection;

using Newtonsoft.Json;

namespace EvtaRio.Library
{
    /// <summary>
    /// A read-only table loaded from a JSON array of rows, one shared Instance per manager class.
    /// Rows are keyed by the first public field of TData, e.g. ConfigData.ID or SkillListData.Level.
    /// </summary>
    public class StaticBase<TKey, TData, TManager>
    {
        static TManager instance;

        Dictionary<TKey, TData> dictTable = new Dictionary<TKey, TData>();
        List<TData> listRows = new List<TData>();

        /// <summary>
        /// Created on first use, so every table is empty until its Init runs.
        /// </summary>
        public static TManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Activator.CreateInstance<TManager>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Replaces the table with the rows of the JSON array, kept in the file's order. Two rows
        /// with the same key throw.
        /// </summary>
        public virtual void Init(string json)
        {
            FieldInfo keyField = typeof(TData).GetFields(BindingFlags.Public | BindingFlags.Instance)[0];
            List<TData> datas = JsonConvert.DeserializeObject<List<TData>>(json) ?? new List<TData>();

            dictTable = new Dictionary<TKey, TData>();
            listRows = new List<TData>();
            foreach (TData data in datas)
            {
                dictTable.Add((TKey)keyField.GetValue(data), data);
                listRows.Add(data);
            }
        }

        /// <summary>
        /// A missing key throws KeyNotFoundException.
        /// </summary>
        public TData Find(TKey key)
        {
            return dictTable[key];
        }

        public bool ContainsKey(TKey key)
        {
            return dictTable.ContainsKey(key);
        }

        /// <summary>
        /// A new array of the rows in the file's order.
        /// </summary>
        public TData[] ToArray()
        {
            return listRows.ToArray();
        }
    }
}
