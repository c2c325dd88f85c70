/*
 * Groups consecutive SpChunk objects into one sentence, covers them with a single Word range, runs
 * rule checks on them and writes the resulting messages into the document as comments. addChunk
 * decides where a sentence ends by its kind: a run of spaces, a run of bracketed chunks, or
 * ordinary text closed by a "。" outside brackets. The checks store messages either on the sentence
 * in m_エラーメッセージ or on individual chunks, and マーク later turns both into shaded, commented ranges.
 */
using System;
using System.Collections.Generic;

using Microsoft.Office.Interop.Word;

namespace AppLint01.SpLint
{
    /// <summary>
    /// One sentence per instance; Dispose only empties the chunk list and does not dispose the
    /// chunks or m_range.
    /// </summary>
    internal class SlSentence : IDisposable
    {
        ///==============================================
        //メンバー
        //sentence:LinkedList<SpChunk> 文章
        //
        //
        private bool disposedValue;
        Microsoft.Office.Interop.Word.Document wDocument;
        /// <summary>
        /// Sentence kinds are set by the first chunk: 1 is ordinary text, 2 a whitespace run, and 4
        /// text that opens with a bracket.
        /// </summary>
        public const int tosSentence = 1;
        public const int tosSpaces = 2;
        public const int tosBracket = 4;
        /// <summary>
        /// Sum of the padding and full-width surface lengths of every accepted chunk; 文法検査 compares
        /// it with 100.
        /// </summary>
        public int Length
        {
            get;
            set;
        }
        public bool is句読点
        {
            get;
            set;
        }
        public int typeOfSnt
        {
            get;
            set;
        }

        public LinkedList<SpChunk> チャンク = new LinkedList<SpChunk>();

        public int m_主語数
        {
            get;
            set;
        }
        /// <summary>
        /// Word range from the first character of the first chunk to the last character of the
        /// last; null when SetRange failed or has not run.
        /// </summary>
        public Microsoft.Office.Interop.Word.Range m_range;
        public string m_エラーメッセージ
        {
            get;
            set;
        }

        public SlSentence(Microsoft.Office.Interop.Word.Document aDocument)
        {
            wDocument = aDocument;
            Length = 0;
            m_主語数 = 0;
            チャンク.Clear();
            m_エラーメッセージ = "";
            typeOfSnt = tosSentence;
            is句読点 = false;
        }
        /// <summary>
        /// Returns false, after fixing the range, when the chunk does not belong to this sentence;
        /// the caller then starts a new sentence with that chunk.
        /// </summary>
        public bool addChunk(SpChunk aChunk)
        {
            if (チャンク.Count == 0)
            {
                //最初のチャンクは、裸で登録する。
                //sentence句点で終わるか、最後まで括弧でつながれているか？
                チャンク.AddLast(aChunk);
                Length += aChunk.padding.Length;
                Length += aChunk.全角表層形.Length;
                // The first chunk fixes the kind for the whole sentence; any other first chunk
                // keeps tosSentence from the constructor.
                if (aChunk.isPartOfSpeech("記号", "空白"))
                {
                    typeOfSnt = tosSpaces;
                }
                else if (aChunk.isPartOfSpeech("記号", "括弧開"))
                {
                    typeOfSnt = tosBracket;
                }
                return true;
            }
            switch (typeOfSnt)
            {
                case tosSpaces:
                    if (aChunk.isPartOfSpeech("記号", "空白"))
                    {
                        チャンク.AddLast(aChunk);
                        Length += aChunk.padding.Length;
                        Length += aChunk.全角表層形.Length;
                        return true;
                    }
                    break;
                case tosBracket:
                    // A bracket sentence keeps growing while incoming chunks carry a non-empty
                    // brackets value.
                    if (aChunk.brackets.Length > 0)
                    {
                        //括弧にくくられているか？
                        チャンク.AddLast(aChunk);
                        Length += aChunk.padding.Length;
                        Length += aChunk.全角表層形.Length;
                        return true;
                    }
                    break;
                default:
                    // An ordinary sentence ends after a "。" that is not inside brackets. For
                    // chunks A, 。 and B, the chunk B is rejected, while a "。" inside brackets lets
                    // the sentence continue.
                    if (チャンク.Last.Value.全角表層形 == "。" && チャンク.Last.Value.brackets.Length == 0)
                    {
                        break;
                    }
                    チャンク.AddLast(aChunk);
                    Length += aChunk.padding.Length;
                    Length += aChunk.全角表層形.Length;
                    return true;
            }
            SetRange();
            return false;
        }
        public void SetRange()
        {
            // 文章に入ったチャンクの取得
            try
            {
                if (チャンク.Count > 0)
                {
                    LinkedListNode<SpChunk> firstNode = チャンク.First;
                    LinkedListNode<SpChunk> lastNode = チャンク.Last;

                    // Word Characters are 1-based while index is a 0-based offset inside the
                    // chunk's rng. Hence index+1 gives the first character and index plus the
                    // surface length gives the last.
                    object _start = firstNode.Value.rng.Characters[firstNode.Value.index + 1].Start;
                    object _end = lastNode.Value.rng.Characters[lastNode.Value.index + lastNode.Value.表層形.Length].End;

                    // 文章の範囲の取得
                    m_range = wDocument.Range(ref _start, ref _end);
                }
            }
            catch (Exception)
            {
                // Any Word error leaves the sentence without a range, which AddComment then skips.
                m_range = null;
            }
        }


        public void Clear()
        {
            Length = 0;
            チャンク.Clear();
        }
        public void 文法検査(string 書類名)
        {
            // Only ordinary sentences that contain punctuation are checked.
            if (typeOfSnt != tosSentence| !is句読点) return;

            //文章の長さ
            if (Length > 100)
            {
                // Example: a 120-character sentence appends ":120文字".
                m_エラーメッセージ = m_エラーメッセージ + ":" + Length+"文字";
            }

            foreach (SpChunk spChunk in チャンク)
            {
                //主語
                if (spChunk.isPartOfSpeech("助詞", null, null, null, "^[はがも]$"))
                {
                    // The counter is zeroed only in the constructor, so a second call adds to the
                    // earlier count.
                    m_主語数++; //in　文法
                }
            }

            if (m_主語数 == 0) m_エラーメッセージ = m_エラーメッセージ + ":主語が記載されていません。";
        }
        public void 文章検査(string 書類名)
        {
            if (typeOfSnt != tosSentence || !is句読点) return;

            for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
            {
                SpChunk spChunk = node.Value;
                //句読点の重複
                if (spChunk.isPartOfSpeech("記号", null, null, null, "^[、。．，]$"))
                {
                    // The message goes on the first of two adjacent marks; for "、。" the "、" is
                    // flagged.
                    if (node.Next != null && node.Next.Value.isPartOfSpeech("記号", null, null, null, "^[、。．，]$"))
                        spChunk.エラーメッセージ += ":句読点の重複";
                }
                if (node.Previous != null && node.Next != null)
                {
                    if (spChunk.isPartOfSpeech("記号", null, null, null, "、"))
                    {
                        // A comma is flagged when neither neighbour holds kana, kanji or symbols.
                        if ((node.Previous.Value.typeOfStr & (SpChunk.tosHiragana | SpChunk.tosSymbol | SpChunk.tosKatakana | SpChunk.tosKanji)) == 0 &&
                            (node.Next.Value.typeOfStr & (SpChunk.tosHiragana | SpChunk.tosSymbol | SpChunk.tosKatakana | SpChunk.tosKanji)) == 0)
                        {
                            spChunk.エラーメッセージ += "句点の記載エラー";
                        }
                    }
                    else

                    //カンマ
                    if (spChunk.isPartOfSpeech("記号", null, null, null, "，"))
                    {
                        // A full-width comma is flagged when the chunk before it has kana or
                        // kanji, otherwise when the chunk after does; at most one flag is added.
                        if ((node.Previous.Value.typeOfStr & (SpChunk.tosHiragana | SpChunk.tosKatakana | SpChunk.tosKanji)) != 0)
                        {
                            spChunk.エラーメッセージ += "カンマの記載エラー";
                        }
                        else
                        {
                            if ((node.Next.Value.typeOfStr & (SpChunk.tosHiragana | SpChunk.tosKatakana | SpChunk.tosKanji)) != 0)
                            {
                                spChunk.エラーメッセージ += "カンマの記載エラー";
                            }
                        }
                    }
                }
            }
            //文末に句
            if (書類名 != "請求の範囲")
            {
                // 請求の範囲 sentences are exempt from the rule that a sentence ends with "。".
                if (チャンク.Last.Value.isPartOfSpeech("記号", null, null, null, "。") == false)
                {
                    m_エラーメッセージ = m_エラーメッセージ + ":文末に句点が記載されていません。";
                }
            }
        }
        public void スペース検査(string 書類名)
        {
            switch (this.typeOfSnt)
            {
                case SlSentence.tosSentence:
                    // index 0 means the sentence's first chunk starts at the very beginning of its
                    // range, with no leading space.
                    if (this.チャンク.First.Value.index == 0)
                    {
                        チャンク.First.Value.エラーメッセージ = チャンク.First.Value.エラーメッセージ +
                            ":行頭にスペースが記載されていません。";
                        //in　スペース検査
                    }
                    break;
                case SlSentence.tosSpaces:
                    // A whitespace-only sentence is flagged when it does not start at offset 0.
                    if (this.チャンク.First.Value.index != 0)
                    {
                        m_エラーメッセージ = m_エラーメッセージ + ":不正なスペースです。";
                        //in　スペース検査
                    }
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Does nothing for an empty sentence. Otherwise it comments the whole range with the
        /// sentence message and each chunk's own range with that chunk's message.
        /// </summary>
        public void マーク(string 書類名)
        {
            if (チャンク.Count == 0) return;

            if (m_エラーメッセージ.Length > 0)
            {
                AddComment(m_range, m_エラーメッセージ, WdColor.wdColorAutomatic);
            }
            foreach (SpChunk spChunk in チャンク)
            {
                if (spChunk.エラーメッセージ.Length > 0)
                {
                    Microsoft.Office.Interop.Word.Range range = SetText2Rng(spChunk);

                    AddComment(range, spChunk.エラーメッセージ, WdColor.wdColorAutomatic);

                }
            }
        }

        private Microsoft.Office.Interop.Word.Range SetText2Rng(SpChunk spChunk)
        {
            try
            {
                if (spChunk.表層形.Length == 0) return null;
                // Returns null when the chunk's offset lies past the end of its range, so マーク
                // skips that chunk instead of failing.
                if (spChunk.rng.Characters.Count < spChunk.index + 1) return null;

                object _start = spChunk.rng.Characters[spChunk.index + 1].Start;
                object _end = spChunk.rng.Characters[spChunk.index + spChunk.表層形.Length].End;

                return wDocument.Range(ref _start, ref _end);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void AddComment(Microsoft.Office.Interop.Word.Range range, String msg, WdColor wdColor)
        {
            if (range != null)
            {
                range.Shading.Texture = WdTextureIndex.wdTextureNone;
                range.Shading.ForegroundPatternColor = WdColor.wdColorAutomatic;
                range.Shading.BackgroundPatternColor = wdColor;
                // Comments are authored "AppLint"; the shading set just before is what eraseMarker
                // resets.
                Microsoft.Office.Interop.Word.Comment comment = this.wDocument.Comments.Add(range, msg);
                comment.Author = "AppLint";

            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    チャンク.Clear();
                }
                disposedValue = true;
            }
        }

        // 'Dispose' を実行するコードを変更しないでください
        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを 'Dispose(bool disposing)' メソッドに記述します
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
