/*
 * Lists the ordinals lying strictly between two given ordinals, written in the same notation as
 * the ends. Two independent blocks in the constructor test the ends as Arabic digits and as kanji
 * numerals. A string can pass only one of the tests, so at most one block adds entries. Arabic
 * ends give full-width digit strings. Kanji ends give counted kanji from to漢数字 or digit-by-digit
 * kanji from to漢数字arabic, chosen by the second end's style.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace AppLint01.SpLint
{
    internal class OrdinalRange : IDisposable
    {
        /// <summary>
        /// Values strictly between the two ends in ascending order. It is empty when the ends are
        /// adjacent, reversed, of mixed notation, or 10000 or more apart.
        /// </summary>
        public List<string> 序数リスト { get; set; }
        private string 序数0 = "";
        private string 序数1 = "";

        public OrdinalRange(string a序数0, string a序数1)
        {
            序数0 = a序数0;
            序数1 = a序数1;
            序数リスト = new List<string>();
            序数リスト.Clear();

            {
                // Half- and full-width digits are both accepted. Narrow makes them ASCII for
                // Convert, and Wide turns each result back to full width, so ３ and ６ give ４ and ５.
                if (アラビア数字判定(序数0) && アラビア数字判定(序数1))
                {
                    long n0 = Convert.ToInt32(Strings.StrConv(序数0, VbStrConv.Narrow, 0));
                    long n1 = Convert.ToInt32(Strings.StrConv(序数1, VbStrConv.Narrow, 0));
                    // The 10000 limit bounds the list length; a reversed pair passes this test,
                    // but the loop then adds nothing.
                    if (n1 - n0 < 10000)
                    {
                        for (long i = n0 + 1; i < n1; i++)
                        {
                            序数リスト.Add(Strings.StrConv(i.ToString(), VbStrConv.Wide, 0));
                        }
                    }
                }
            }

            {
                Kansuji k0 = new Kansuji(序数0);
                Kansuji k1 = new Kansuji(序数1);
                if (k0.m_iskansuji && k1.m_iskansuji)
                {
                    long n0 = k0.m_value;
                    long n1 = k1.m_value;
                    if (n1 - n0 < 10000)
                    {
                        for (long i = n0 + 1; i < n1; i++)
                        {
                            // The second end's style decides the format, so 一九八 and 二〇一 give 一九九
                            // and 二〇〇, while 九 and 十二 give 十 and 十一.
                            if (k1.m_style == Kansuji.ksClassic)
                            {
                                序数リスト.Add(to漢数字(i));
                            }
                            else
                            {
                                序数リスト.Add(to漢数字arabic(i));
                            }
                        }
                    }
                }
                k0.Dispose();
                k1.Dispose();
            }
        }
        private bool アラビア数字判定(string a序数)
        {
            Regex reg = new Regex(@"^([０-９0-9]+)$", RegexOptions.Compiled);
            Match mc = reg.Match(a序数);
            return mc.Success;
        }

        /// <summary>
        /// Builds counted kanji in four-digit groups from 兆 down to the ones group. Each group is
        /// written with 千, 百 and 十 and followed by its unit when not empty. A 1 before 千, 百 or 十 is
        /// omitted, so 12345 gives 一万二千三百四十五 and 1010 gives 千十.
        /// </summary>
        private string to漢数字(long number)
        {
            string result = "";
            string[] sOne = { "", "", "二", "三", "四", "五", "六", "七", "八", "九" };
            string[] sHalf1 = { "", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
            string[] sHalf2 = { "〇", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

            if (number == 0)
            {
                return "〇";
            }
            // Values of 10^16 or more do not fit the four digits of the 兆 group, so they give an
            // empty string.
            if (number >= 10000000000000000)
            {
                return "";
            }
            for (long n = 1000000000000; n > 0; n = n / 10000)
            {
                // m is the count of the current unit; subtracting each written digit from number
                // leaves only the lower groups for the next pass.
                long m = number / n;
                string strBlock = "";
                for (long p = 1000; p > 0; p = p / 10)
                {
                    long q = (m / p) % 10;
                    if (q > 0)
                    {
                        number = number - (q * p * n);
                        switch (p)
                        {
                            case 1000:
                                strBlock += sOne[q];
                                strBlock += "千";
                                break;
                            case 100:
                                strBlock += sOne[q];
                                strBlock += "百";
                                break;
                            case 10:
                                strBlock += sOne[q];
                                strBlock += "十";
                                break;
                            case 1:
                                if (strBlock.Length > 0)
                                {
                                    strBlock += sHalf1[q];
                                }
                                else
                                {
                                    strBlock += sHalf2[q];
                                }
                                break;
                        }
                    }
                }
                switch (n)
                {
                    case 100000000:
                        if (strBlock.Length > 0)
                        {
                            result = result + strBlock + "億";
                        }
                        break;
                    case 10000:
                        if (strBlock.Length > 0)
                        {
                            result = result + strBlock + "万";
                        }
                        break;
                    case 1000000000000:
                        if (strBlock.Length > 0)
                        {
                            result = result + strBlock + "兆";
                        }
                        break;
                    case 1:
                        if (strBlock.Length > 0)
                        {
                            result = result + strBlock;
                        }
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes each decimal digit as its kanji, with 〇 for zero, so 205 gives 二〇五.
        /// </summary>
        private string to漢数字arabic(long number)
        {
            string result = "";
            string[] sHalf2 = { "〇", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

            if (number == 0)
            {
                return "〇";
            }
            if (number >= 10000000000000000)
            {
                return "";
            }
            while (number > 0)
            {
                long digit = number % 10;
                result = sHalf2[digit] + result;
                number = number / 10;
            }
            return result;
        }

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        /// <summary>
        /// An explicit Dispose clears the list, so a caller still holding 序数リスト sees it empty
        /// afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    序数リスト.Clear();
                }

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
