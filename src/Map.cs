/*
 * Opens a map file, reads its header, index, string list and tag list, and builds Meta objects for
 * tags from C# plugin sources compiled at run time. One FileStream backs both the reader and the
 * writer, so they share a position. Load closes the file when it finishes, while Resign, Sync and
 * OpenTag each reopen and close it around their own work. Compiled plugin types are cached per
 * plugin path for the life of the Map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LazyIO;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using YeloDebug;

namespace HaloMap
{
    public class Map
    {
        public MapHeader Header { get; set; }
        public MapIndex Index { get; set; }
        public TagList Tags { get; set; }
        public StringList Strings { get; set; }
        private IDictionary<string, Type> MetaTypesFromTagTypes { get; set; }
        private EndianReader BR { get; set; }
        private EndianWriter BW { get; set; }
        private string FileName { get; set; }

        /// <summary>
        /// The file is opened before the parts are created. The header is passed to the index,
        /// string and tag lists, and the index to the tag list, but nothing is read until Load.
        /// </summary>
        public Map(string path)
        {
            FileName = path;
            Open();

            MetaTypesFromTagTypes = new Dictionary<string, Type>(85);
            Header = new MapHeader();
            Index = new MapIndex(this.Header);
            Strings = new StringList(Header);
            Tags = new TagList(Header, Index);
        }
        public Meta RetrieveMeta(Tag tag)
        {
            if (tag == null)
                return null;
            string code = @"{0}\plugins\{1}.cs";
            string tagType = tag.Type;
            // The tag type is reduced to a file name by removing angle brackets and trimming
            // whitespace; an empty result, or one containing characters that are invalid in a file
            // name, returns null.
            tagType = tagType.Replace("<", "").Replace(">", "");
            tagType = tagType.Trim();
            if (tagType.Length == 0 || tagType.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return null;
            string path = string.Format(code, Application.StartupPath, tagType);
            // The fully resolved plugin path must lie under the plugins folder, compared without
            // regard to case; otherwise no plugin is loaded.
            string pluginDir = Path.GetFullPath(Path.Combine(Application.StartupPath, "plugins")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(path).StartsWith(pluginDir, StringComparison.OrdinalIgnoreCase))
                return null;
            if (!File.Exists(path))
                return null;

            Type t = null;
            // The cache is keyed by plugin path, so each source file is compiled at most once; a
            // failed compile is not cached and is retried on the next call.
            if (MetaTypesFromTagTypes.TryGetValue(path, out t))
            {
                Meta meta = (Meta)Activator.CreateInstance(t);
                meta.Update(tag, BR);
                return meta;
            }
            else
            {
                t = CompileMeta(path);
                if (t != null)
                {
                    MetaTypesFromTagTypes.Add(path, t);
                    Meta meta = (Meta)Activator.CreateInstance(t);
                    meta.Update(tag, BR);
                    return meta;
                }
            }
            return null;
        }
        private Type CompileMeta(string filepath)
        {
            CSharpCodeProvider provider = new CSharpCodeProvider();
            CompilerParameters param = new CompilerParameters();
            param.ReferencedAssemblies.Add("System.dll");
            param.ReferencedAssemblies.Add("System.Windows.Forms.dll");
            param.ReferencedAssemblies.Add(Application.StartupPath + "\\HaloMap.dll");
            param.ReferencedAssemblies.Add(Application.StartupPath + "\\LazyIO.dll");
            param.GenerateExecutable = false;
            param.GenerateInMemory = false;
            // The assembly is written to disk rather than kept in memory, and it references the
            // HaloMap and LazyIO assemblies from the application's startup folder.
            CompilerResults results = provider.CompileAssemblyFromFile(param, filepath);
            if (results.Errors.Count > 0)
            {
                foreach (CompilerError error in results.Errors)
                {
                    // One message box is shown per entry in Errors, and any entry at all, warnings
                    // included, makes the result null.
                    MessageBox.Show("Line number " + error.Line + ", Error Number: " + error.ErrorNumber + ", '" + error.ErrorText + ";" + Environment.NewLine + Environment.NewLine);
                }
                return null;
            }
            else
            {
                foreach (Type t in results.CompiledAssembly.GetTypes())
                {
                    // Only a type whose direct base class is Meta is accepted, and the first one
                    // found is returned.
                    if (t.BaseType == typeof(Meta))
                    {
                        return t;
                    }
                }
            }
            return null;
        }
        public void SaveChanges(Meta meta)
        {
            meta.Write(BW);
        }

        public void Open()
        {
            FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            BR = new LazyIO.EndianReader(fs);
            BW = new LazyIO.EndianWriter(fs);
        }
        public void Load()
        {
            Header.Read(BR);
            Index.Read(BR);
            Strings.Read(BR);
            Tags.Read(BR);
            Close();
        }
        public void Close()
        {
            if (BR != null)
                BR.Close();
            BR = null;
            BW = null;
        }
        public void Resign()
        {
            Open();
            // The checksum is the XOR of every 32-bit word after the first 2048 bytes, and it is
            // written back at offset 720. Bytes past the last whole word are left out, so a
            // 2060-byte file gives 12 bytes, or 3 words.
            BR.BaseStream.Position = 2048;
            int fileSize = (int)BR.BaseStream.Length - 2048;
            int words = fileSize / 4;
            int checkSum = 0;
            for (; words > 0; words--)
            {
                checkSum ^= BR.ReadInt32();
            }
            BW.BaseStream.Position = 720;
            BW.Write(checkSum);
            Close();
        }
        public void Sync(Tag tag, Xbox xbox)
        {
            Open();
            BR.BaseStream.Position = tag.MetaOffset;
            // Two readers, one over the tag's original data and one over the meta as it currently
            // stands in the file, are handed to MetaPPF, whose SyncChanges receives the tag's raw
            // meta offset and the Xbox connection.
            byte[] metaBytes = BR.ReadBytes(tag.MetaSize);
            MemoryStream ms = new MemoryStream(metaBytes);
            EndianReader original = new EndianReader(tag.OriginalData);
            EndianReader reader = new EndianReader(ms);
            MetaPPF ppf = new MetaPPF(original, reader);
            ppf.SyncChanges(tag.RawMetaOffset, xbox);
            reader.Close();
            Close();
        }
        public void OpenTag(Tag tag)
        {
            Open();
            tag.Open(BR);
            Close();
        }
    }
}
