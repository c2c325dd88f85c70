/*
 * Parses a string of kanji numerals into a number and classifies how it is written. The
 * constructor first checks that every character is a kanji numeral. If so, it converts with
 * from漢数字 and picks a style; otherwise m_value stays -1 and the style is ksNone. Both counted
 * forms such as 三千二百 and digit-by-digit forms such as 二〇二 are read.
 */
using System;
using System.Text.RegularExpressions;

namespace AppLint01.SpLint
{
    class Kansuji : IDisposable
    {
        public string m_kansuji { get; set; }
        public bool m_iskansuji { get; set; }
        public long m_value { get; set; }
        /// <summary>
        /// ksClassic for counted forms, ksArabic for digit-by-digit forms, ksNone when the string
        /// is not a kanji numeral.
        /// </summary>
        public int m_style { get; set; }
        public const int ksNone = 0;
        public const int ksClassic = 1;
        public const int ksArabic = 2;

        public Kansuji(string aKansuji)
        {
            m_kansuji = aKansuji;
            m_value = -1;
            m_style = ksClassic;
            m_iskansuji = 漢数字判定();
            if (m_iskansuji)
            {
                m_value = from漢数字();
                m_style = style();
            }
            else
            {
                m_style = ksNone;
            }
        }

        public bool 漢数字判定()
        {
            Regex reg = new Regex(@"^([零〇一二三四五六七八九十百千万億兆]+)$", RegexOptions.Compiled);
            Match mc = reg.Match(m_kansuji);
            return mc.Success;
        }
        /// <summary>
        /// Any of 零十百千万億兆 means the counted form. Without them, a string longer than two characters
        /// counts as digit-by-digit, so 一二三 is ksArabic while 二三 stays ksClassic.
        /// </summary>
        public int style()
        {
            Regex reg = new Regex(@"([零十百千万億兆])", RegexOptions.Compiled);
            Match mc = reg.Match(m_kansuji);
            if (mc.Success == true)
            {
                return ksClassic;
            }
            else
            {
                if (m_kansuji.Length > 2)
                {
                    return ksArabic;
                }
                return ksClassic;
            }
        }

        /// <summary>
        /// work gathers digits, four_digits holds the value below the next 万-type unit, and result
        /// holds the finished higher units. Trace of 三千二百万五: 三千 gives 3000 and 二百 makes 3200. 万
        /// moves 32,000,000 into result, and 五 adds 5 for 32,000,005.
        /// </summary>
        private long from漢数字()
        {
            long result = 0;
            long four_digits = 0;
            long work = 0;

            foreach (char c in m_kansuji.ToCharArray())
            {
                // Digit characters are read positionally, so 二〇二 builds 2, 20, then 202. 零 passes
                // 漢数字判定 but adds nothing here.
                if ("〇一二三四五六七八九".IndexOf(c) >= 0)
                {
                    work *= 10;
                    work += "〇一二三四五六七八九".IndexOf(c);
                }
                else
                {
                    switch (c)
                    {
                        case '十':
                            // A multiplier with no digit before it counts as one, so 十 alone is 10
                            // and 百二 is 102.
                            if (work == 0)
                            {
                                work = 1;
                            }
                            four_digits += work * 10;
                            work = 0;
                            break;
                        case '百':
                            if (work == 0)
                            {
                                work = 1;
                            }
                            four_digits += work * 100;
                            work = 0;
                            break;
                        case '千':
                            if (work == 0)
                            {
                                work = 1;
                            }
                            four_digits += work * 1000;
                            work = 0;
                            break;
                        case '万':
                            // 万, 億 and 兆 close a four-digit group; with nothing before them the
                            // group counts as one, so 万 alone is 10000.
                            if (work + four_digits == 0)
                            {
                                work = 1;
                                four_digits = 0;
                            }
                            result += (four_digits + work) * 10000;
                            four_digits = 0;
                            work = 0;
                            break;
                        case '億':
                            if (work + four_digits == 0)
                            {
                                work = 1;
                                four_digits = 0;
                            }
                            result += (four_digits + work) * 10000 * 10000;
                            four_digits = 0;
                            work = 0;
                            break;
                        case '兆':
                            if (work + four_digits == 0)
                            {
                                work = 1;
                                four_digits = 0;
                            }
                            result += (four_digits + work) * 10000 * 10000 * 10000;
                            four_digits = 0;
                            work = 0;
                            break;
                    }
                }
            }
            // Adds whatever is left below 万 when the string ends.
            result += four_digits + work;
            four_digits = 0;
            work = 0;
            return result;
        }


        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }

}
