/*
 * Reads a claim citation from a chain of morphological tokens that starts at a token reading 請求項
 * or 請求の範囲. It tags each token it takes with an 引用部 category and collects the cited claim numbers
 * both in m_CitationList and on the starting token's own list. 番号判定 supplies the numbers. A range
 * or conjunction between them sets m_and, a selection word sets m_either, and two or more numbers
 * set m_マルチクレーム. The constructor moves the caller's node past what it consumed. エラーメッセージ設定 later
 * reads these flags to attach a message to the starting token.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AppLint01.SpLint
{
    internal class Citation : IDisposable
    {
        public bool m_and { get; set; }
        public bool m_either { get; set; }
        public bool m_マルチクレーム { get; set; }
        public bool m_マルチクレーム参照 { get; set; }
        public bool m_マルチマルチクレーム { get; set; }
        public bool m_マルチマルチクレーム参照 { get; set; }

        /// <summary>
        /// Cited numbers in first-seen order with no duplicates; a range such as ２～４ contributes
        /// every number from 2 to 4.
        /// </summary>
        public List<int> m_CitationList = new List<int>();
        /// <summary>
        /// Token where the citation starts; it stays null when the starting token is not 請求項 or
        /// 請求の範囲, and then every flag stays false.
        /// </summary>
        public LinkedListNode<SpChunk> node請求項 { get; set; }
        public string m_エラーメッセージ { get; set; }

        /// <summary>
        /// node is passed by ref. On return it points at the first token not taken into the
        /// citation, or is null when the chain ran out, so the caller resumes scanning from there.
        /// </summary>
        public Citation(ref LinkedListNode<SpChunk> node)
        {
            node請求項 = null;
            m_エラーメッセージ = "";
            m_CitationList.Clear();
            m_and = false;
            m_either = false;
            m_マルチクレーム = false;
            m_マルチクレーム参照 = false;
            m_マルチマルチクレーム = false;
            m_マルチマルチクレーム参照 = false;

            if (node.Value.isPartOfSpeech("名詞", null, null, null, @"^(請求項|請求の範囲)$"))
            {
                node請求項 = node;
                node請求項.Value.品詞Lint設定("引用部", "請求項",null);
                node = node.Next;
                if (node == null)
                {
                    return;
                }

                // node前 holds the last connector seen (range, or, and). It decides how the next
                // number is joined to the previous one, and it is not reset between numbers.
                LinkedListNode<SpChunk> node前 = null;
                int 番号 = 0;
                int 前番号 = 0;

                m_エラーメッセージ = "";
                // Each pass takes one number, then the connector and filler tokens after it; the
                // loop ends at the first token that is not a number.
                while (番号判定(node))
                {
                    // 番号判定 has just stored the parsed value as the only entry of the token's own
                    // list, so index 0 is the number.
                    番号 = node.Value.m_CitationList[0];
                    if (node前 != null)
                    {
                        if (node前.Value.品詞Lint判定("引用部", "連続", null))
                        {
                            m_and = true;
                            // The range starts at 前番号, the previous number, which is already in
                            // the list; the Contains checks keep the lists free of duplicates.
                            for (int i = 前番号; i < 番号; i++)
                            {
                                if (!node請求項.Value.m_CitationList.Contains(i))
                                {
                                    node請求項.Value.m_CitationList.Add(i);
                                }
                                if (!node前.Value.m_CitationList.Contains(i))
                                {
                                    node前.Value.m_CitationList.Add(i);
                                }
                                if (!m_CitationList.Contains(i))
                                {
                                    m_CitationList.Add(i);
                                }
                            }
                        }
                        else if (node前.Value.品詞Lint判定("引用部", "両方", null))
                        {
                            // A conjunction such as 及び marks the citation as joining claims but,
                            // unlike a range, fills in no numbers between the two ends.
                            m_and = true;
                        }
                    }
                    if (!node請求項.Value.m_CitationList.Contains(番号))
                    {
                        node請求項.Value.m_CitationList.Add(番号);
                    }
                    if (!m_CitationList.Contains(番号))
                    {
                        m_CitationList.Add(番号);
                    }
                    前番号 = 番号;
                    node.Value.品詞Lint設定("引用部", "引用", "");

                    node = node.Next;
                    // Consumes tokens after the number while they are connectors, selection words,
                    // particles or 記載. Connectors become node前, and the first unrecognised token
                    // ends the scan with node left on it.
                    while (node != null)
                    {
                        if (Regex.IsMatch(node.Value.全角表層形, @"^(～|－|ー|から|ないし|より|乃至)$"))
                        {
                            node.Value.品詞Lint設定("引用部", "連続","");
                            node前 = node;
                        }
                        else if (Regex.IsMatch(node.Value.全角表層形, @"^(または?|又は?|亦は?|叉は?|あるいは?|或い?は?|或は?|それとも|もしくは?|若し?くは?|や|か)$"))
                        {
                            node.Value.品詞Lint設定("引用部", "論理和", "");
                            node前 = node;
                        }
                        else if (Regex.IsMatch(node.Value.全角表層形, @"^([，、／・；：？])$"))
                        {
                            node.Value.品詞Lint設定("引用部", "論理和", "");
                            node前 = node;
                        }
                        else if (Regex.IsMatch(node.Value.全角表層形, @"^(および|及び?|と|ならびに?|並びに?|並に?|かつ|且つ?)$"))
                        {
                            node.Value.品詞Lint設定("引用部", "両方", "");
                            node前 = node;
                        }
                        else if (Regex.IsMatch(node.Value.全角表層形, @"^(までの?|迄の?)$"))
                        {
                            // まで is tagged as part of the citation but does not replace node前.
                            node.Value.品詞Lint設定("引用部", "引用","");
                        }
                        else if (Regex.IsMatch(node.Value.全角表層形, @"^(いずれか?|いづれか?|何れか?|何か|どれ|どちら|孰れか?|孰か|一[つ項]?|１[つ項]?|ひとつ)$"))
                        {
                            node.Value.品詞Lint設定("引用部", "択一", "");
                            // A selection word such as いずれか marks the citation as choosing among
                            // the claims, which is the condition エラーメッセージ設定 checks.
                            m_either = true;
                        }
                        else if (Regex.IsMatch(node.Value.全角表層形, @"^(少な?くとも|すくなくとも|少な?くても|すくなくても|少な?くも|尠な?くとも|尠な?くても|尠な?くも|すくなくも)$"))
                        {
                            node.Value.品詞Lint設定("引用部", "択一", "");
                            m_either = true;
                        }
                        else if (Regex.IsMatch(node.Value.全角表層形, @"^(一|１|項|ひとつ)$"))
                        {
                            node.Value.品詞Lint設定("引用部", "択一", "");
                            m_either = true;
                        }
                        else if (Regex.IsMatch(node.Value.全角表層形, @"^(うちの?|内の?|中の?)$"))
                        {
                            node.Value.品詞Lint設定("引用部", "択一", "");
                            m_either = true;
                        }
                        else if (node.Value.isPartOfSpeech("助詞",null,null, null,null))
                        {
                            node.Value.品詞Lint設定("引用部", "その他", "");
                        }
                        else if (Regex.IsMatch(node.Value.全角表層形, @"^(記載)$"))
                        {
                            node.Value.品詞Lint設定("引用部", "その他", "");
                        }
                        else
                        {
                            break;
                        }
                        node = node.Next;
                    }

                    // A selection word, particle or 記載 just before the stopping token closes the
                    // citation, so a number that appears after it is not taken.
                    if (node == null || node.Previous.Value.品詞Lint判定("引用部", "択一", null) || node.Previous.Value.品詞Lint判定("引用部", "その他", null) || node == null)
                    {
                        break;
                    }
                    else
                    {
                        // A repeated 請求項, as in 請求項２又は請求項３, is tagged and skipped so that the next
                        // number continues the same citation.
                        if (Regex.IsMatch(node.Value.全角表層形, @"^(請求項|請求の範囲)$"))
                        {
                            node.Value.品詞Lint設定("引用部", "引用", "");
                            node = node.Next;
                            if (node == null)
                            {
                                break;
                            }
                        }
                    }
                }
                // Two or more distinct numbers, including those filled in from a range, set
                // m_マルチクレーム; ２～３ alone is enough.
                if(m_CitationList.Count >= 2)
                {
                    m_マルチクレーム = true;
                }
            }
        }

        /// <summary>
        /// Returns true when the token is a number in full-width Arabic digits or kanji, optionally
        /// written as 第…項, and replaces the token's own list with that single value. Otherwise it
        /// leaves the list untouched and returns false.
        /// </summary>
        private bool 番号判定(LinkedListNode<SpChunk> node)
        {
            int n = 0;
            if (  node.Value.isPartOfSpeech("名詞", "数", "アラビア", null, null) || Regex.IsMatch(node.Value.全角表層形, @"^第[０-９]+項?$"))
            {
                Regex reg = new Regex(@"(?<number>[０-９]+)", RegexOptions.Compiled);
                Match mc = reg.Match(node.Value.全角表層形);
                if (mc.Success)
                {
                    // StrConv with Narrow turns the full-width digits into ASCII so int.Parse can
                    // read them; for example, 第１２項 captures １２ and stores 12.
                    n = int.Parse(Microsoft.VisualBasic.Strings.StrConv(mc.Groups["number"].Value, Microsoft.VisualBasic.VbStrConv.Narrow, 0));
                    node.Value.m_CitationList.Clear();
                    node.Value.m_CitationList.Add(n);
                    return true;
                }
            }
            else if (  node.Value.isPartOfSpeech("名詞", "数", "漢", null, null) || Regex.IsMatch(node.Value.全角表層形, @"^第[零〇一二三四五六七八九十百千万億兆]+項?$"))
            {
                Regex reg = new Regex(@"(?<number>[零〇一二三四五六七八九十百千万億兆]+)", RegexOptions.Compiled);
                Match mc = reg.Match(node.Value.全角表層形);
                if (mc.Success)
                {
                    // The captured run holds only kanji numeral characters, so Kansuji accepts it;
                    // for example, 十二 gives 12.
                    var kansuji = new Kansuji(mc.Groups["number"].Value);
                    n = (int)kansuji.m_value;
                    node.Value.m_CitationList.Clear();
                    node.Value.m_CitationList.Add(n);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the message only when a range or conjunction joined numbers and no selection word
        /// appeared. With m_and false the message stays empty, so node請求項 is not touched when no
        /// citation was found.
        /// </summary>
        public void エラーメッセージ設定()
        {
            if (m_and && !m_either)
            {
                m_エラーメッセージ = ":請求項が択一的に引用されていません";
            }
            if (m_エラーメッセージ != "")
            {
                node請求項.Value.エラーメッセージ += m_エラーメッセージ;
            }
        }
        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Only records the call; nothing is released.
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
        #endregion

    }
}
