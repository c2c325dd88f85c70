// Stand-in for NMeCab (NMeCab.MeCabNodeStat, NMeCab.Specialized.MeCabIpaDicTagger and
// MeCabIpaDicNode), written for this project: only the members AppLint calls. Not NMeCab's code.
// The analysis is handed on to Debian's libmecab (libmecab.so.2) through P/Invoke, so the nodes
// and features are MeCab's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace NMeCab
{
    /// <summary>
    /// Node status, numbered as MeCab numbers mecab_node_t.stat.
    /// </summary>
    public enum MeCabNodeStat
    {
        Nor = 0,
        Unk = 1,
        Bos = 2,
        Eos = 3,
        Eon = 4
    }
}

namespace NMeCab.Specialized
{
    public class MeCabIpaDicNode
    {
        public string Surface { get; internal set; }
        /// <summary>
        /// The IPA dictionary's CSV feature string, e.g. 名詞,一般,*,*,*,*,端子,タンシ,タンシ.
        /// </summary>
        public string Feature { get; internal set; }
        public MeCabNodeStat Stat { get; internal set; }
    }

    public unsafe class MeCabIpaDicTagger : IDisposable
    {
        /// <summary>
        /// The head of MeCab's mecab_node_t, up to stat; the fields after it are not read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct mecab_node_t
        {
            public mecab_node_t* prev;
            public mecab_node_t* next;
            public IntPtr enext;
            public IntPtr bnext;
            public IntPtr rpath;
            public IntPtr lpath;
            public byte* surface;   // points into the parsed text and is not NUL-terminated
            public byte* feature;
            public uint id;
            public ushort length;   // bytes of surface
            public ushort rlength;
            public ushort rcAttr;
            public ushort lcAttr;
            public ushort posid;
            public byte char_type;
            public byte stat;
        }

        private static class NativeMethods
        {
            [DllImport("libmecab.so.2", CallingConvention = CallingConvention.Cdecl)]
            internal static extern IntPtr mecab_new(int argc, string[] argv);
            [DllImport("libmecab.so.2", CallingConvention = CallingConvention.Cdecl)]
            internal static extern mecab_node_t* mecab_sparse_tonode(IntPtr mecab, byte* str);
            [DllImport("libmecab.so.2", CallingConvention = CallingConvention.Cdecl)]
            internal static extern IntPtr mecab_strerror(IntPtr mecab);
            [DllImport("libmecab.so.2", CallingConvention = CallingConvention.Cdecl)]
            internal static extern void mecab_destroy(IntPtr mecab);
        }

        private IntPtr m_mecab;

        private MeCabIpaDicTagger(IntPtr mecab)
        {
            m_mecab = mecab;
        }

        /// <summary>
        /// dicDir is the dictionary folder, userDics null or names of user dictionaries in it.
        /// </summary>
        public static MeCabIpaDicTagger Create(string dicDir, string[] userDics)
        {
            // The callers build Windows paths, which native code does not map.
            dicDir = dicDir.Replace('\\', Path.DirectorySeparatorChar);
            // An empty rc file keeps /etc/mecabrc out, so only the given folders are used.
            List<string> argv = new List<string> { "mecab", "-r", "/dev/null", "-d", dicDir };
            if (userDics != null) {
                argv.Add("-u");
                argv.Add(string.Join(",", Array.ConvertAll(userDics, name => Path.Combine(dicDir, name))));
            }
            IntPtr mecab = NativeMethods.mecab_new(argv.Count, argv.ToArray());
            if (mecab == IntPtr.Zero) {
                throw new InvalidOperationException(Marshal.PtrToStringAnsi(NativeMethods.mecab_strerror(IntPtr.Zero)));
            }
            return new MeCabIpaDicTagger(mecab);
        }

        /// <summary>
        /// The nodes of text in order, without BOS and EOS.
        /// </summary>
        public MeCabIpaDicNode[] Parse(string text)
        {
            List<MeCabIpaDicNode> nodes = new List<MeCabIpaDicNode>();
            byte[] utf8 = Encoding.UTF8.GetBytes(text + "\0");
            // The surfaces point into the text, so it stays pinned until every node is read.
            fixed (byte* str = utf8) {
                mecab_node_t* node = NativeMethods.mecab_sparse_tonode(m_mecab, str);
                if (node == null) {
                    throw new InvalidOperationException(Marshal.PtrToStringAnsi(NativeMethods.mecab_strerror(m_mecab)));
                }
                for (; node != null; node = node->next) {
                    MeCabNodeStat stat = (MeCabNodeStat)node->stat;
                    if (stat == MeCabNodeStat.Bos || stat == MeCabNodeStat.Eos) {
                        continue;
                    }
                    int featureLength = 0;
                    while (node->feature[featureLength] != 0) {
                        featureLength++;
                    }
                    nodes.Add(new MeCabIpaDicNode {
                        Surface = Encoding.UTF8.GetString(node->surface, node->length),
                        Feature = Encoding.UTF8.GetString(node->feature, featureLength),
                        Stat = stat
                    });
                }
            }
            return nodes.ToArray();
        }

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue) {
                NativeMethods.mecab_destroy(m_mecab);
                m_mecab = IntPtr.Zero;
                disposedValue = true;
            }
        }

        ~MeCabIpaDicTagger()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
