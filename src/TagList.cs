/*
 * Loads a map's tag table and indexes it in several ways. Read first walks the index records (type
 * code, ident, meta offset, meta length) at the index offset. It then reads one NUL-terminated
 * path per record from the file table in the same order, so record i and path i form tag i. Each
 * tag is stored in the list, in a dictionary keyed by ident and in a dictionary keyed by
 * "name.type". LoadTreeView builds a tree grouped by type and a two-way map between tags and their
 * nodes; the TreeNode lookups depend on that map and find nothing until it has run.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

using Utilities;

namespace HaloMap
{
    public class TagList : List<Tag>
    {
        private int ObjectIndexOffset { get { return Index.ObjectIndexOffset; } }

        public int Offset { get { return Header.FileTableOffset; } }
        public int IndexOffset { get { return Header.FilesIndexOffset; } }
        private int Size { get { return Header.FileTableSize; } }

        public int TagCount { get { return Count; } }
        /// <summary>
        /// Distinct type codes, sorted once Read has finished; the type nodes are built in this
        /// order.
        /// </summary>
        public List<string> TagTypes { get; protected set; }

        Dictionary<int, Tag> TagByIdent { get; set; }
        Dictionary<string, Tag> TagByPath { get; set; }
        
        BiDirectionalHashtable<Tag, TreeNode> TagsAndTreeNodes { get; set;}

        MapHeader Header { get; set; }
        MapIndex Index { get; set; }

        /// <summary>
        /// 6000 is only the list's starting capacity; Read can add more tags than that.
        /// </summary>
        public TagList(MapHeader header, MapIndex index)
            : base(6000) // Default 6000
        {
            Header = header;
            Index = index;
            TagTypes = new List<string>();

            TagByIdent = new Dictionary<int, Tag>();
            TagByPath = new Dictionary<string, Tag>();
            
            TagsAndTreeNodes = new BiDirectionalHashtable<Tag, TreeNode>();
        }

        public void Read(BinaryReader br)
        {
            ///
            /// Tag Index
            ///
            br.BaseStream.Position = ObjectIndexOffset;

            /// Order of the reads for an index:
            /// FourCC, Ident, Meta

            int count = Index.ObjectCount;
            string[] types = new string[count];
            int[] idents = new int[count];

            // meta
            int[] offsets = new int[count];
            int[] lengths = new int[count];

            for (int i = 0; i < count; i++)
            {
                // The four type characters are reversed after reading, so the stored code is
                // turned around before it is used as the type name.
                char[] type = br.ReadChars(4);
                Array.Reverse(type);
                types[i] = new string(type);

                if (!TagTypes.Contains(types[i]))
                    TagTypes.Add(types[i]);

                idents[i] = br.ReadInt32();

                // meta
                offsets[i] = br.ReadInt32();
                lengths[i] = br.ReadInt32();
            }

            TagTypes.Sort();

            ///
            /// Tag .index location
            ///
            string[] paths = new string[count];
            // Paths follow one another at the file table offset with no per-path index, so they
            // must be read in record order.
            br.BaseStream.Position = Offset;

            char c;
            for (int i = 0; i < count; i++)
            {
                StringBuilder sb = new StringBuilder();
                // Reads characters up to the NUL; the NUL itself is consumed and not kept.
                while ((c = br.ReadChar()) != (char)0)
                    sb.Append(c);
                paths[i] = sb.ToString();

                // Tags of type sbsp and ltmp get PrimaryMagic, and every other type gets
                // SecondaryMagic.
                var tag = new Tag(
                    idents[i],
                    offsets[i],
                    lengths[i],
                    (types[i].Equals("sbsp") || types[i].Equals("ltmp")) ? Index.PrimaryMagic : Index.SecondaryMagic,
                    types[i],
                    paths[i]);

                // Dictionary.Add throws ArgumentException on a duplicate ident or a duplicate
                // "name.type", which stops the read part way with the earlier tags already added.
                TagByIdent.Add(tag.Ident, tag);

                string fullname = string.Format("{0}.{1}", tag.Name, tag.Type);
                TagByPath.Add(fullname, tag);

                Add(tag);
            }
        }

        public string[] GetAllTagsOfType(string tagType)
        {
            // An unknown type returns null rather than an empty array, so callers must check; a
            // known type returns its names in list order.
            if (!TagTypes.Contains(tagType))
                return null;

            List<string> names = new List<string>();
            foreach (Tag tag in this)
                if (tag.Type.Equals(tagType))
                    names.Add(tag.Name);
            return names.ToArray();
        }

        public Tag FindTagByOffset(int offset)
        {
            for (int i = 0; i < Count; i++)
            {
                Tag tag = this[i];
                // The meta range is half-open: a tag at offset 100 with size 20 matches offsets
                // 100 through 119 but not 120. The first match in list order wins.
                if (offset >= tag.MetaOffset && offset < tag.MetaOffset + tag.MetaSize)
                    return tag;
            }
            return null;
        }
        
        public Tag FindTag(int ident)
        {
            Tag tag;
            // Constant-time lookup by ident; returns null when the ident is absent.
            if (TagByIdent.TryGetValue(ident, out tag))
                return tag;
            return null;
        }

        public Tag FindTag(string type, string name)
        {
            // Linear scan with exact, case-sensitive comparison of type and name; the first match
            // is returned.
            foreach (Tag tag in this)
                if (tag.Type.Equals(type) && tag.Name.Equals(name))
                    return tag;
            return null;
        }

        public Tag FindTag(TreeNode tn)
        {
            // Returns null for nodes that LoadTreeView did not map, such as the root and the type
            // nodes, and throws ArgumentNullException for a null node.
            return TagsAndTreeNodes.GetKey(tn);
        }


        public void LoadTreeView(TreeView tv)
        {
            tv.BeginUpdate();
            tv.Nodes.Clear();

            TreeNode parentNode = new TreeNode(Header.InternalName);
            TreeNode[] childNodes = LoadTreeView();
            parentNode.Nodes.AddRange(childNodes);
            tv.Nodes.Add(parentNode);

            // Sort orders every level by node text, so types and names come out alphabetical; only
            // the root is expanded.
            tv.Sort();
            tv.Nodes[0].Expand();
            tv.EndUpdate();
        }

        private TreeNode[] LoadTreeView()
        {
            // A fresh map is built each time, so nodes from an earlier tree no longer resolve to
            // tags.
            TagsAndTreeNodes = new BiDirectionalHashtable<Tag, TreeNode>();
            TreeNode[] tagTypes = new TreeNode[TagTypes.Count];

            for (int i = 0; i < TagTypes.Count; i++)
            {
                tagTypes[i] = new TreeNode(TagTypes[i],1,1);
                // Every type scans the whole list, so the cost is types × tags comparisons. Image
                // indices 1 and 2 tell type nodes apart from tag nodes.
                for (int j = 0; j < Count; j++)
                {
                    Tag tag = this[j];
                    if (tag.Type.Equals(TagTypes[i]))
                    {
                        TreeNode pathNode = new TreeNode(tag.Name,2,2);
                        tagTypes[i].Nodes.Add(pathNode);
                        TagsAndTreeNodes.AddItem(tag, pathNode);
                    }
                }
            }
            return tagTypes;
        }

        public TreeNode FindTreeNode(Tag tag)
        {
            // Returns null when the tag has no node.
            return TagsAndTreeNodes.GetItem(tag);
        }
    }
}
