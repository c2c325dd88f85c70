/*
 * Builds a MeCab user dictionary from the reference-sign terms of a Word document. makeUserDic
 * walks every paragraph and handles only the "【符号の説明】" section of the "明細書". It splits that text
 * into entries, then into tokens, and adds qualifying tokens as nouns. The generated dictionary
 * goes into userDics[0], and applintPath is copied from the generator. Both hold empty strings
 * until makeUserDic runs.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;

namespace AppLint01.SpLint
{
    class RnTable : IDisposable
    {
        bool disposedValue = false;
        Document wDocument;
        public string applintPath { get; set; }

        /// <summary>
        /// Holds a single slot; makeUserDic overwrites index 0 rather than growing the array.
        /// </summary>
        public string[] userDics = { "" };

        public RnTable(Microsoft.Office.Interop.Word.Document aDocument)
        {
            wDocument = aDocument;
            userDics[0] = "";
            applintPath = "";
        }

        public bool makeUserDic()
        {
            SpParagraph spParagraph = null;
            using (MeCabWrapper.GenUserDic genUserDic = new MeCabWrapper.GenUserDic())
            {
                genUserDic.deleteDictionary();
                foreach (Microsoft.Office.Interop.Word.Paragraph wParagraph in wDocument.Paragraphs)
                {
                    // Each new SpParagraph receives the previous one as an argument, so
                    // spParagraph carries across iterations instead of being reset.
                    spParagraph = new SpParagraph(wDocument, wParagraph, spParagraph, null);
                    if (spParagraph.書類名 == "明細書" && spParagraph.項目名 == "【符号の説明】" && spParagraph.記載.Length > 0)
                    {
                        char[] separateReference = { '。', '、', '，', ',', '～', '\r', '\n', '\f' };
                        foreach (string chkRp in spParagraph.記載.Split(separateReference))
                        {
                            if (chkRp.Length > 0)
                            {
                                char[] separateChars2 = { '　', ' ', '…', '・', '：', ':', '（', '）', '(', ')' };
                                string[] spRp = chkRp.Split(separateChars2);
                                // Starting at index 1 skips the first token of each entry: "10
                                // ベース" splits into {"10","ベース"}, and only "ベース" is considered.
                                for (int sp = 1; sp < spRp.Length; sp++)
                                {
                                    using (ReferenceNumber rn = new ReferenceNumber(spRp[sp]))
                                    {
                                        // Tokens whose ReferenceNumber score is 1000 or more are
                                        // never added.
                                        if (rn.score >= 1000)
                                        {
                                            continue;
                                        }
                                        // Empty tokens from adjacent separators are skipped, as
                                        // are tokens beginning with a full-width or ASCII digit.
                                        if (spRp[sp].Length > 0 && !"０１２３４５６７８９0123456789".Contains(spRp[sp].Substring(0, 1)))
                                        {
                                            // A leading ordinal is cut off, so "第1の部材" adds "部材";
                                            // with no match the whole token is added.
                                            Match num = Regex.Match(spRp[sp], "^第[０１２３４５６７８９0123456789〇一二三四五六七八九〇十百千万]+[の]?");
                                            if (num.Value.Length == 0)
                                            {
                                                genUserDic.addNounElement(spRp[sp], "");
                                            }
                                            else
                                            {
                                                genUserDic.addNounElement(spRp[sp].Substring(num.Value.Length), "");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The dictionary is generated only after every paragraph has been scanned.
                userDics[0] = genUserDic.generateDictionary();
                applintPath = genUserDic.applintPath;
                genUserDic.Dispose();

                return true;
            }
        }
        /// <summary>
        /// Only sets disposedValue; no resources are released, and repeated calls do nothing
        /// further.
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
