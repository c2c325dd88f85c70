/*
 * Classifies a reference sign string by its shape and scores that shape. The constructor widens
 * the input to full-width and maps each character to a class letter: A for a letter, N for a
 * digit, D for a mark, H for a plus or minus, and X for anything else. It run-length compresses
 * those letters into a form such as "A2N3", with each run capped at 3, and looks that form up in a
 * fixed table to set score. The regex methods test the layout separately and never change the
 * stored fields.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace AppLint01.SpLint
{
    class ReferenceNumber : IDisposable
    {
        private bool disposedValue;

        public string m_ReferenceNumber { get; set; }
        /// <summary>
        /// This is the full-width copy that the class-letter coding reads, so half-width letters
        /// and digits are classified like their full-width forms.
        /// </summary>
        public string m_全角RN { get; set; }
        /// <summary>
        /// Holds one class letter per character of m_全角RN, or just "X" once any character falls
        /// outside every class.
        /// </summary>
        string m_Code{ get; set; }
        /// <summary>
        /// Run-length form of m_Code; for example "AANNNNN" becomes "A2N3", because counts above 3
        /// are cut to 3.
        /// </summary>
        string m_Code2 { get; set; }
        public int score { get; set; }

        public ReferenceNumber(string a_str)
        {
            m_ReferenceNumber = a_str;
            // StrConv with VbStrConv.Wide turns half-width characters full-width under the locale
            // id passed as 1041; IsAlphabet and IsHyphen only accept full-width characters.
            m_全角RN = Strings.StrConv(m_ReferenceNumber, VbStrConv.Wide, 1041);

            // Empty input scores 0: both codes below stay empty and スコア判定 has no case for "", so
            // its result agrees.
            if (m_ReferenceNumber.Length == 0)
            {
                score = 0;
            }
            // These three steps depend on this order: コード圧縮 reads m_Code, and スコア判定 reads m_Code2.
            m_Code = 参照番号のコード化();
            m_Code2 = コード圧縮();
            score = スコア判定();

        }

        /// <summary>
        /// Walks m_全角RN and appends one class letter per character, classing each character by the
        /// first test it passes in the order written, so letters are checked before char.IsNumber.
        /// Example: "ＡＢ１２－３" gives "AANNHN".
        /// </summary>
        string 参照番号のコード化()
        {
            string result = "";

            foreach (char c in m_全角RN)
            {
                if (IsAlphabet(c)
                    || IsGreek(c))
                {
                    result += "A";
                }
                else if (char.IsNumber(c))
                {
                    result += "N";
                }
                else if (IsDash(c))
                {
                    result += "D";
                }
                else if (IsHyphen(c))
                {
                    result += "H";
                }
                else
                {
                    // An unclassified character discards the letters built so far and ends the
                    // walk, so "Ａ＃１" codes as "X", compresses to "X1" and scores 0.
                    result = "X";
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Emits letter plus count for each run of equal letters in m_Code, capping each count at
        /// 3, so "A2N3" means two letters followed by three or more digits. Separate runs of the
        /// same letter stay separate: "NNHN" gives "N2H1N1". An empty m_Code gives "".
        /// </summary>
        string コード圧縮()
        {
            string result = "";
            string str0 = "";
            int cnt = 0;

            foreach (char c in m_Code)
            {
                if (c == 'A' || c == 'N' || c == 'D' || c == 'H' || c == 'X')
                {
                    if (str0.Length == 0)
                    {
                        str0 = c.ToString();
                        cnt = 1;
                    }
                    else if (str0 == c.ToString())
                    {
                        cnt++;
                    }
                    else
                    {
                        if (cnt > 3)
                        {
                            cnt = 3;
                        }

                        result = result + str0 + cnt.ToString();
                        str0 = c.ToString();
                        cnt = 1;
                    }
                }
            }

            // ループを出た際に残っている要素を出力に加える
            if (str0.Length > 0)
            {
                // The last run gets the same cap as the runs inside the loop; without it a long
                // final run would be written as, say, N7 and match no table case.
                if (cnt > 3)
                {
                    cnt = 3;
                }

                result = result + str0 + cnt.ToString();
            }

            return result;
        }

        /// <summary>
        /// Maps m_Code2 through a fixed table. Letter-only shapes score 9000, 7000 or 5000 for one,
        /// two, or three or more letters, with an optional trailing mark. Letters then digits score
        /// 5000, and 7000 with a trailing mark or a listed trailing letter run. Digit-led shapes
        /// score 20000, or 10000 when they contain one plus or minus run. X1 and any unlisted shape
        /// score 0. Example: "１２３Ａ" gives N3A1, which scores 20000.
        /// </summary>
        public int スコア判定()
        {
            int result = 0;

            switch (m_Code2)
            {
                case "A1":
                case "A1D1":
                    result = 9000;
                    break;

                case "A2":
                case "A2D1":
                    result = 7000;
                    break;

                // A3 here also covers longer letter runs, because of the cap in コード圧縮.
                case "A3":
                case "A3D1":
                    result = 5000;
                    break;

                case "A1N1":
                case "A1N2":
                case "A1N3":
                case "A2N1":
                case "A2N2":
                case "A2N3":
                case "A3N1":
                case "A3N2":
                case "A3N3":
                    result = 5000;
                    break;

                case "A1N1D1":
                case "A1N2D1":
                case "A1N3D1":
                case "A2N1D1":
                case "A2N2D1":
                case "A2N3D1":
                case "A3N1D1":
                case "A3N2D1":
                case "A3N3D1":
                    result = 7000;
                    break;

                case "A1N1A1":
                case "A1N2A1":
                case "A1N3A1":
                case "A2N1A1":
                case "A2N2A1":
                case "A2N3A1":
                case "A3N1A1":
                case "A3N2A1":
                case "A3N3A1":
                case "A1N1A2":
                case "A1N2A2":
                case "A1N3A2":
                case "A2N1A2":
                case "A2N2A2":
                case "A2N3A2":
                case "A3N1A2":
                case "A3N2A2":
                case "A3N3A2":
                case "A3N1A3":
                case "A3N2A3":
                case "A3N3A3":
                    result = 7000;
                    break;

                case "N1":
                case "N2":
                case "N3":
                case "N4":
                case "N1A1":
                case "N1A2":
                case "N1A3":
                case "N2A1":
                case "N2A2":
                case "N2A3":
                case "N3A1":
                case "N3A2":
                case "N3A3":
                case "N4A1":
                case "N4A2":
                case "N4A3":
                case "N1A1N1":
                case "N1A2N1":
                case "N1A3N1":
                case "N2A1N1":
                case "N2A2N1":
                case "N2A3N1":
                case "N3A1N1":
                case "N3A2N1":
                case "N3A3N1":
                case "N4A1N1":
                case "N4A2N1":
                case "N4A3N1":
                case "N1A1N2":
                case "N1A2N2":
                case "N1A3N2":
                case "N2A1N2":
                case "N2A2N2":
                case "N2A3N2":
                case "N3A1N2":
                case "N3A2N2":
                case "N3A3N2":
                case "N4A1N2":
                case "N4A2N2":
                case "N4A3N2":
                case "N1A1N3":
                case "N1A2N3":
                case "N1A3N3":
                case "N2A1N3":
                case "N2A2N3":
                case "N2A3N3":
                case "N3A1N3":
                case "N3A2N3":
                case "N3A3N3":
                case "N4A1N3":
                case "N4A2N3":
                case "N4A3N3":
                case "N1D1":
                case "N2D1":
                case "N3D1":
                case "N4D1":
                case "N1A1D1":
                case "N1A2D1":
                case "N1A3D1":
                case "N2A1D1":
                case "N2A2D1":
                case "N2A3D1":
                case "N3A1D1":
                case "N3A2D1":
                case "N3A3D1":
                case "N4A1D1":
                case "N4A2D1":
                case "N4A3D1":
                    result = 20000;
                    break;

                // Every shape in this group has a leading digit run and exactly one plus or minus
                // run, with letters allowed before or after it.
                case "N1H1N1":
                case "N2H1N1":
                case "N3H1N1":
                case "N4H1N1":
                case "N1H1N2":
                case "N2H1N2":
                case "N3H1N2":
                case "N4H1N2":
                case "N1H1N3":
                case "N2H1N3":
                case "N3H1N3":
                case "N4H1N3":
                case "N1H1N1A1":
                case "N2H1N1A1":
                case "N3H1N1A1":
                case "N4H1N1A1":
                case "N1H1N2A1":
                case "N2H1N2A1":
                case "N3H1N2A1":
                case "N4H1N2A1":
                case "N1H1N3A1":
                case "N2H1N3A1":
                case "N3H1N3A1":
                case "N4H1N3A1":
                case "N1H1A1":
                case "N2H1A1":
                case "N3H1A1":
                case "N4H1A1":
                case "N1H1A2":
                case "N2H1A2":
                case "N3H1A2":
                case "N4H1A2":
                case "N1H1A3":
                case "N2H1A3":
                case "N3H1A3":
                case "N4H1A3":
                case "N1A1H1N1":
                case "N1A2H1N1":
                case "N1A3H1N1":
                case "N1A1H1N2":
                case "N1A2H1N2":
                case "N1A3H1N2":
                case "N1A1H1N3":
                case "N1A2H1N3":
                case "N1A3H1N3":
                case "N2A1H1N1":
                case "N2A2H1N1":
                case "N2A3H1N1":
                case "N2A1H1N2":
                case "N2A2H1N2":
                case "N2A3H1N2":
                case "N2A1H1N3":
                case "N2A2H1N3":
                case "N2A3H1N3":
                case "N3A1H1N1":
                case "N3A2H1N1":
                case "N3A3H1N1":
                case "N3A1H1N2":
                case "N3A2H1N2":
                case "N3A3H1N2":
                case "N3A1H1N3":
                case "N3A2H1N3":
                case "N3A3H1N3":
                case "N4A1H1N1":
                case "N4A2H1N1":
                case "N4A3H1N1":
                case "N4A1H1N2":
                case "N4A2H1N2":
                case "N4A3H1N2":
                case "N4A1H1N3":
                case "N4A2H1N3":
                case "N4A3H1N3":
                case "N1A1H1A1":
                case "N1A2H1A1":
                case "N1A3H1A1":
                case "N1A1H1A2":
                case "N1A2H1A2":
                case "N1A3H1A2":
                case "N1A1H1A3":
                case "N1A2H1A3":
                case "N1A3H1A3":
                case "N2A1H1A1":
                case "N2A2H1A1":
                case "N2A3H1A1":
                case "N2A1H1A2":
                case "N2A2H1A2":
                case "N2A3H1A2":
                case "N2A1H1A3":
                case "N2A2H1A3":
                case "N2A3H1A3":
                case "N3A1H1A1":
                case "N3A2H1A1":
                case "N3A3H1A1":
                case "N3A1H1A2":
                case "N3A2H1A2":
                case "N3A3H1A2":
                case "N3A1H1A3":
                case "N3A2H1A3":
                case "N3A3H1A3":
                case "N4A1H1A1":
                case "N4A2H1A1":
                case "N4A3H1A1":
                case "N4A1H1A2":
                case "N4A2H1A2":
                case "N4A3H1A2":
                case "N4A1H1A3":
                case "N4A2H1A3":
                case "N4A3H1A3":
                    result = 10000;
                    break;

                case "X1":
                    result = 0;
                    break;
                    
            }

            return result;
        }

        /// <summary>
        /// Accepts full-width Latin letters only; half-width letters fail, which is why the coder
        /// reads the widened copy.
        /// </summary>
        public static bool IsAlphabet(char c)
        {
            return ((('Ａ' <= c && c <= 'Ｚ') || ('ａ' <= c && c <= 'ｚ')));
        }
        public static bool IsCyrillic(char c)
        {
            return ('\u0400' <= c && c <= '\u04FF');
        }
        /// <summary>
        /// Covers the CJK Unified Ideographs up to U+9FCF, the CJK Compatibility Ideographs and CJK
        /// Extension A.
        /// </summary>
        public static bool IsKanji(char c)
        {
            return ('\u4E00' <= c && c <= '\u9FCF')
                    || ('\uF900' <= c && c <= '\uFAFF')
                    || ('\u3400' <= c && c <= '\u4DBF');
        }
        public static bool IsGreek(char c)
        {
            return '\u0370' <= c && c <= '\u03FF';
        }

        /// <summary>
        /// The acute accent, the right single and double quotes, and the single and double primes
        /// count as D marks.
        /// </summary>
        public static bool IsDash(char c)
        {
            switch (c)
            {
                case '´':
                case '’':
                case '”':
                case '′':
                case '″':
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Only the full-width plus and minus count; half-width input reaches this test already
        /// widened.
        /// </summary>
        public static bool IsHyphen(char c)
        {
            if (c == '＋' || c == '－')
                return true;
            else
                return false;
        }

        /// <summary>
        /// Tests the given string, not the stored one. It returns true when the string is non-empty
        /// and every character is a full-width letter or digit, a Greek letter, a full-width plus
        /// or minus, or a D mark, in any order.
        /// </summary>
        private bool 判定概要(string aReferenceNumber)
        {
            Regex TestRegExp = new Regex("^([Ａ-Ｚａ-ｚα-ωΑ-Ω０-９－＋´′″’”]+)$", RegexOptions.Compiled);
            return TestRegExp.Match(aReferenceNumber).Success;
        }

        /// <summary>
        /// Tests the raw m_ReferenceNumber, so half-width input fails. The string needs a run of
        /// full-width letters, Greek letters or digits, then at most one D mark, then an optional
        /// plus or minus and an optional full-width alphanumeric run; "Ａ１２′－３" matches.
        /// </summary>
        public bool 判定詳細()
        {
            Regex TestRegExp = new Regex("^(([Ａ-Ｚａ-ｚα-ωΑ-Ω０-９]+)([´′″’”]|))(?:([－＋]|)([０-９Ａ-Ｚａ-ｚ]*|))$", RegexOptions.Compiled);
            return TestRegExp.Match(m_ReferenceNumber).Success;
        }

        /// <summary>
        /// Checks the raw string part by part in a fixed order: letters, digits, letters, an
        /// optional mark, an optional full-width minus (a plus fails), then digits or letters.
        /// Every part may be empty, so "" matches; "１＋２" fails.
        /// </summary>
        public bool 判定厳密()
        {
            Regex TestRegExp = new Regex("^([Ａ-Ｚａ-ｚα-ωΑ-Ω]*)([０-９]*)([Ａ-Ｚａ-ｚα-ωΑ-Ω]*|)([´′″’”]|)([－]|)([０-９Ａ-Ｚａ-ｚ]*|)$", RegexOptions.Compiled);
            Match result = TestRegExp.Match(m_ReferenceNumber);

            return result.Success;
        }
        
        public int 判定スコア()
        {
            return score;
        }

        /// <summary>
        /// Does not use the stored state: returns 10000 when the string starts with a full-width
        /// digit and fits the 判定詳細 layout, otherwise 5000; for example "１２Ａ" gives 10000 and "Ａ１２"
        /// gives 5000.
        /// </summary>
        public int 判定スコア(string aReferenceNumber)
        {
            Regex TestRegExp = new Regex("^(([０-９][Ａ-Ｚａ-ｚα-ωΑ-Ω０-９]*)([´′″’”]|))(?:([－＋]|)([０-９Ａ-Ｚａ-ｚ]*|))$", RegexOptions.Compiled);

            if (TestRegExp.Match(aReferenceNumber).Success)
                return 10000;
            return 5000;
        }

        public string 符号パターン()
        {
            // The first kind letter (A, N, D, H or X), or "" for an empty sign.
            return m_Code2.Length > 0 ? m_Code2.Substring(0, 1) : "";
        }


        /// <summary>
        /// Only sets the flag; the class holds nothing to release.
        /// </summary>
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
    }
}
