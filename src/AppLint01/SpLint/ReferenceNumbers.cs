/*
 * Builds cross indexes between element names and reference signs, recorded one occurrence at a
 * time. Add要素符号 and Add符号要素 store each pairing as "|"-joined lists of distinct values, count
 * occurrences and collect positions; Add要素 counts names seen without a sign. After all additions,
 * 正符号表作成 picks, for each sign, the element it occurs with most often and inverts that into a
 * per-element list.
 */
using System;
using System.Collections.Generic;

namespace AppLint01.SpLint
{
    class ReferenceNumbers : IDisposable
    {
        private bool disposedValue;

        public Dictionary<string, string> dic要素表 { get; set; }
        public Dictionary<string, int> dic単独要素表 { get; set; }

        public Dictionary<string, string> dic符号表 { get; set; }

        /// <summary>
        /// One dictionary holds counts keyed by element name plus sign and counts keyed by sign
        /// alone.
        /// </summary>
        public Dictionary<string, int> dic出現回数 { get; set; }
        /// <summary>
        /// Positions are joined with "|" and keyed by element plus sign, by element alone, or by
        /// sign alone.
        /// </summary>
        public Dictionary<string, string> dic出現位置 { get; set; }

        public Dictionary<string, string> dic符号位置 { get; set; }
        public Dictionary<string, string> dic要素位置 { get; set; }

        public Dictionary<string, string> dic正符号表 { get; set; }
        public Dictionary<string, string> dic正要素表 { get; set; }

        public ReferenceNumbers()
        {
            dic要素表 = new Dictionary<string, string>();
            dic単独要素表 = new Dictionary<string, int>();

            dic符号表 = new Dictionary<string, string>();

            dic出現回数 = new Dictionary<string, int>();
            dic出現位置 = new Dictionary<string, string>();

            dic符号位置 = new Dictionary<string, string>();
            dic要素位置 = new Dictionary<string, string>();

            dic正符号表 = new Dictionary<string, string>();
            dic正要素表 = new Dictionary<string, string>();
        }

        public void Add要素符号(string 要素名, string 符号, string 位置 = "")
        {
            if (dic要素表.ContainsKey(要素名))
            {
                // Wrapping both sides in "|" matches whole entries only: with "１２|３" stored,
                // adding "１" is not taken for a duplicate of "１２".
                if (!("|" + dic要素表[要素名] + "|").Contains("|" + 符号 + "|"))
                {
                    dic要素表[要素名] = dic要素表[要素名] + "|" + 符号;
                }
            }
            else
            {
                dic要素表.Add(要素名, 符号);
            }

            if (dic出現位置.ContainsKey(要素名 + 符号))
            {
                // A first call with the default empty position stores ""; a later position "p" is
                // appended as "|p", so the empty entry stays first.
                if (!("|" + dic出現位置[要素名 + 符号] + "|").Contains("|" + 位置 + "|"))
                {
                    dic出現位置[要素名 + 符号] = dic出現位置[要素名 + 符号] + "|" + 位置;
                }
            }
            else
            {
                dic出現位置.Add(要素名 + 符号, 位置);
            }

            if (dic出現位置.ContainsKey(要素名))
            {
                if (!("|" + dic出現位置[要素名] + "|").Contains("|" + 位置 + "|"))
                {
                    dic出現位置[要素名] = dic出現位置[要素名] + "|" + 位置;
                }
            }
            else
            {
                dic出現位置.Add(要素名, 位置);
            }
        }

        public void Add要素(string 要素名)
        {
            if (dic単独要素表.ContainsKey(要素名))
            {
                dic単独要素表[要素名] = dic単独要素表[要素名] + 1;
            }
            else
            {
                dic単独要素表.Add(要素名, 1);
            }
        }

        public void Add符号要素(string 符号, string 要素名, string 位置 = "")
        {
            if (dic符号表.ContainsKey(符号))
            {
                if (!("|" + dic符号表[符号] + "|").Contains("|" + 要素名 + "|"))
                {
                    dic符号表[符号] = dic符号表[符号] + "|" + 要素名;
                }
            }
            else
            {
                dic符号表.Add(符号, 要素名);
            }

            // This count gives 正符号表作成 a key for every element-plus-sign pair listed in dic符号表.
            if (dic出現回数.ContainsKey(要素名 + 符号))
            {
                dic出現回数[要素名 + 符号] = dic出現回数[要素名 + 符号] + 1;
            }
            else
            {
                dic出現回数.Add(要素名 + 符号, 1);
            }

            if (dic出現回数.ContainsKey(符号))
            {
                dic出現回数[符号] = dic出現回数[符号] + 1;
            }
            else
            {
                dic出現回数.Add(符号, 1);
            }

            if (dic出現位置.ContainsKey(符号))
            {
                if (!("|" + dic出現位置[符号] + "|").Contains("|" + 位置 + "|"))
                {
                    dic出現位置[符号] = dic出現位置[符号] + "|" + 位置;
                }
            }
            else
            {
                dic出現位置.Add(符号, 位置);
            }
        }

        /// <summary>
        /// For each sign, keeps the element with the highest element-plus-sign count, and the
        /// strict comparison keeps the earlier element on ties. Dictionary.Add throws when a sign
        /// is already in dic正符号表, so a second call without clearing fails.
        /// </summary>
        public void 正符号表作成()
        {
            foreach (KeyValuePair<string, string> kvp1 in dic符号表)
            {
                string[] 要素群 = kvp1.Value.Split('|');
                string 符号 = kvp1.Key;
                string 正要素 = 要素群[0];
                foreach (string 要素名 in 要素群)
                {
                    if (dic出現回数[正要素 + 符号] < dic出現回数[要素名 + 符号])
                    {
                        正要素 = 要素名;
                    }
                }

                dic正符号表.Add(符号, 正要素);
            }

            foreach (KeyValuePair<string, string> kvp1 in dic正符号表)
            {
                string 符号 = kvp1.Key;
                string 要素 = kvp1.Value;
                if (dic正要素表.ContainsKey(要素))
                {
                    // An element chosen for several signs lists them joined by the full-width
                    // comma, for example "１，２".
                    dic正要素表[要素] = dic正要素表[要素] + "，" + 符号;
                }
                else
                {
                    dic正要素表.Add(要素, 符号);
                }
            }
        }

        /// <summary>
        /// Clears every dictionary when called through Dispose(); the flag turns any repeat call
        /// into a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    dic要素表.Clear();
                    dic単独要素表.Clear();

                    dic符号表.Clear();

                    dic出現回数.Clear();
                    dic出現位置.Clear();

                    dic符号位置.Clear();
                    dic要素位置.Clear();

                    dic正符号表.Clear();
                    dic正要素表.Clear();
                }
                disposedValue = true;
            }
        }

        // このコードを追加して、破棄パターンを正しく実装できるようにします。
        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
