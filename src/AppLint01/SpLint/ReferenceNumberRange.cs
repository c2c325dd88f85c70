/*
 * Expands a start and an end reference sign into the signs that lie strictly between them. A regex
 * splits each endpoint into seven parts: leading letters, digits, middle letters, mark, minus,
 * suffix digits and trailing letters. The constructor compares the parts to find the one that
 * changes, steps through it by letter or by number, and rebuilds each intermediate sign into
 * 符号範囲リスト. Endpoints are never added, and pairs that change in any other way leave the list empty.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace AppLint01.SpLint
{
    class ReferenceNumberRange : IDisposable
    {
        /// <summary>
        /// These are the raw endpoint strings; the two lists below hold their seven parts.
        /// </summary>
        private string 符号0;
        private string 符号1;

        List<string> 符号0リスト = new List<string>();
        List<string> 符号1リスト = new List<string>();

        /// <summary>
        /// The generated signs, with both ends excluded, are filled by the constructor; Dispose
        /// clears this list, so read it before disposing.
        /// </summary>
        public List<string> 符号範囲リスト = new List<string>();

        private bool disposedValue;

        public ReferenceNumberRange(string a符号0, string a符号1)
        {
            符号0 = a符号0;
            符号分解(符号0, 符号0リスト);
            符号1 = a符号1;
            符号分解(符号1, 符号1リスト);

            符号範囲リスト.Clear();

            // Handles the case where only the middle letter part differs, stepping it one letter
            // at a time, so "１Ａ" to "１Ｄ" adds "１Ｂ" and "１Ｃ". Both letters must be single
            // characters of the same case; otherwise nothing is added.
            if (符号0リスト[0] == 符号1リスト[0]
                && 符号0リスト[1] == 符号1リスト[1]
                && 符号0リスト[2] != 符号1リスト[2]
                && 符号0リスト[3] == 符号1リスト[3]
                && 符号0リスト[4] == 符号1リスト[4]
                && 符号0リスト[5] == 符号1リスト[5]
                && 符号0リスト[6] == 符号1リスト[6])
            {
                if (符号0リスト[2].Length == 1
                    && 符号1リスト[2].Length == 1)
                {
                    char[] zenkaku0 = 符号0リスト[2].ToCharArray();
                    char[] zenkaku1 = 符号1リスト[2].ToCharArray();

                    if ((char.IsLower(zenkaku0[0]) && char.IsLower(zenkaku1[0])) ||
                        (char.IsUpper(zenkaku0[0]) && char.IsUpper(zenkaku1[0])))
                    {
                        // Starting one past the start letter and stopping below the end letter
                        // keeps both endpoints out; when the end letter is not after the start
                        // letter, the loop adds nothing.
                        zenkaku0[0]++;
                        while (zenkaku0[0] < zenkaku1[0])
                        {
                            string 符号X = 符号0リスト[0] + 符号0リスト[1] + new string(zenkaku0) + 符号0リスト[3] + 符号0リスト[4] + 符号0リスト[5] + 符号0リスト[6];
                            符号範囲リスト.Add(符号X);
                            zenkaku0[0]++;
                        }
                    }
                }
            }
            else if (符号0リスト[0] == 符号1リスト[0])
            {
                if (符号0リスト[1] != 符号1リスト[1]
                    || 符号0リスト[2] != 符号1リスト[2])
                {
                    if (符号0リスト[3] == 符号1リスト[3]
                        && 符号0リスト[4] == 符号1リスト[4]
                        && 符号0リスト[5] == 符号1リスト[5]
                        && 符号0リスト[6] == 符号1リスト[6]
                        && 符号0リスト[1].Length > 0
                        && 符号1リスト[1].Length > 0
                        )
                    {
                        // StrConv narrows full-width digits so Convert.ToInt32 can parse them; a
                        // digit run too long for Int32 throws here.
                        int a数字0 = System.Convert.ToInt32(Strings.StrConv(符号0リスト[1], VbStrConv.Narrow, 0));
                        int a数字1 = System.Convert.ToInt32(Strings.StrConv(符号1リスト[1], VbStrConv.Narrow, 0));
                        // Gaps of 10000 or more add nothing, and when the end number is not above
                        // the start number the loop runs zero times.
                        if ((a数字1 - a数字0) < 10000)
                        {
                            for (int i = a数字0 + 1; i < a数字1; i++)
                            {
                                if (符号0リスト[2].Length == 0
                                    && 符号1リスト[2].Length == 0)
                                {
                                    // The number is rebuilt from the int and widened, so leading
                                    // zeros are lost: "Ａ０１" to "Ａ０４" yields "Ａ２" and "Ａ３".
                                    string 符号X = 符号0リスト[0] + Strings.StrConv(i.ToString(), VbStrConv.Wide, 0) + 符号0リスト[2] + 符号0リスト[3] + 符号0リスト[4] + 符号0リスト[5] + 符号0リスト[6];
                                    符号範囲リスト.Add(符号X);
                                }
                                else if (符号0リスト[2].Length == 1
                                    && 符号1リスト[2].Length == 1)
                                {
                                    // For each intermediate number, only letters strictly between
                                    // the end letters are used, so "１ａ" to "３ｃ" yields just "２ｂ".
                                    char[] zenkaku0 = 符号0リスト[2].ToCharArray();
                                    char[] zenkaku1 = 符号1リスト[2].ToCharArray();

                                    if ((char.IsLower(zenkaku0[0]) && char.IsLower(zenkaku1[0])) ||
                                        (char.IsUpper(zenkaku0[0]) && char.IsUpper(zenkaku1[0])))
                                    {
                                        zenkaku0[0]++;
                                        while (zenkaku0[0] < zenkaku1[0])
                                        {
                                            string 符号X = 符号0リスト[0] + Strings.StrConv(i.ToString(), VbStrConv.Wide, 0) + new string(zenkaku0) + 符号0リスト[3] + 符号0リスト[4] + 符号0リスト[5] + 符号0リスト[6];
                                            符号範囲リスト.Add(符号X);
                                            zenkaku0[0]++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The section above only adds signs when part 1 or 2 differs, and both branches here
            // need those parts equal, so at most one section fills the list. This branch steps the
            // trailing letter alone, so "１－２ａ" to "１－２ｄ" gives "１－２ｂ" and "１－２ｃ".
            if (符号0リスト[0] == 符号1リスト[0]
                && 符号0リスト[1] == 符号1リスト[1]
                && 符号0リスト[2] == 符号1リスト[2]
                && 符号0リスト[3] == 符号1リスト[3]
                && 符号0リスト[4] == 符号1リスト[4]
                && 符号0リスト[5] == 符号1リスト[5]
                && 符号0リスト[6] != 符号1リスト[6])
            {
                if (符号0リスト[6].Length == 1
                    && 符号1リスト[6].Length == 1)
                {
                    char[] zenkaku0 = 符号0リスト[6].ToCharArray();
                    char[] zenkaku1 = 符号1リスト[6].ToCharArray();

                    if ((char.IsLower(zenkaku0[0]) && char.IsLower(zenkaku1[0])) ||
                        (char.IsUpper(zenkaku0[0]) && char.IsUpper(zenkaku1[0])))
                    {
                        zenkaku0[0]++;
                        while (zenkaku0[0] < zenkaku1[0])
                        {
                            string 符号X =
                                        符号0リスト[0]
                                        + 符号0リスト[1]
                                        + 符号0リスト[2]
                                        + 符号0リスト[3]
                                        + 符号0リスト[4]
                                        + 符号0リスト[5]
                                        + new string(zenkaku0);

                            符号範囲リスト.Add(符号X);

                            zenkaku0[0]++;
                        }
                        return;
                    }
                }
            }
            else if (符号0リスト[0] == 符号1リスト[0]
                && 符号0リスト[1] == 符号1リスト[1]
                && 符号0リスト[2] == 符号1リスト[2]
                && 符号0リスト[3] == 符号1リスト[3]
                && 符号0リスト[4] == 符号1リスト[4])
            {
                if (符号0リスト[5] != 符号1リスト[5]
                    || 符号0リスト[6] != 符号1リスト[6])
                {
                    if (符号0リスト[5].Length > 0
                    && 符号1リスト[5].Length > 0)
                    {
                        int a数字0 = System.Convert.ToInt32(Strings.StrConv(符号0リスト[5], VbStrConv.Narrow, 0));
                        int a数字1 = System.Convert.ToInt32(Strings.StrConv(符号1リスト[5], VbStrConv.Narrow, 0));

                        if ((a数字1 - a数字0) < 10000)
                        {
                            for (int i = a数字0 + 1; i < a数字1; i++)
                            {
                                if (符号0リスト[6].Length == 0
                                    && 符号1リスト[6].Length == 0)
                                {
                                    string 符号X =
                                            符号0リスト[0]
                                            + 符号0リスト[1]
                                            + 符号0リスト[2]
                                            + 符号0リスト[3]
                                            + 符号0リスト[4]
                                            + Strings.StrConv(i.ToString(), VbStrConv.Wide, 0);

                                    符号範囲リスト.Add(符号X);
                                }
                                else if (符号0リスト[6].Length == 1
                                    && 符号1リスト[6].Length == 1)
                                {
                                    char[] zenkaku0 = 符号0リスト[6].ToCharArray();
                                    char[] zenkaku1 = 符号1リスト[6].ToCharArray();

                                    if ((char.IsLower(zenkaku0[0]) && char.IsLower(zenkaku1[0])) ||
                                        (char.IsUpper(zenkaku0[0]) && char.IsUpper(zenkaku1[0])))
                                    {
                                        zenkaku0[0]++;
                                        while (zenkaku0[0] < zenkaku1[0])
                                        {
                                            string 符号X =
                                                        符号0リスト[0]
                                                        + 符号0リスト[1]
                                                        + 符号0リスト[2]
                                                        + 符号0リスト[3]
                                                        + 符号0リスト[4]
                                                        + Strings.StrConv(i.ToString(), VbStrConv.Wide, 0)
                                                        + new string(zenkaku0);

                                            符号範囲リスト.Add(符号X);

                                            zenkaku0[0]++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every group in this pattern may be empty. Parts 0, 1, 2 and 5 also accept half-width
        /// characters, but part 6 accepts only full-width letters. On a failed match each group
        /// value is "", so the list still ends with exactly seven entries for the constructor to
        /// index.
        /// </summary>
        private void 符号分解(string a符号, List<string> a符号リスト)
        {
            Regex TestRegExp = new Regex("^([Ａ-Ｚａ-ｚA-Za-zα-ωΑ-Ω]*)([０-９0-9]*)([Ａ-Ｚａ-ｚA-Za-zα-ωΑ-Ω]*|)([´′″’”]|)([－]|)([０-９0-9]*|)([Ａ-Ｚａ-ｚ]*|)$", RegexOptions.Compiled);
            Match result = TestRegExp.Match(a符号);

            a符号リスト.Clear();
            for(int i=1; i < 8; i++)
                a符号リスト.Add(result.Groups[i].Value);
        }

        /// <summary>
        /// Empties all three lists when called through Dispose(); the flag turns any repeat call
        /// into a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    符号0リスト.Clear();
                    符号1リスト.Clear();
                    符号範囲リスト.Clear();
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
