/*
 * Abstract base for one tag's meta layout. Its Items come from the LazyIO base, are read from and
 * written to the stream at the tag's meta offset, and are shown through WinForms viewers. The tag
 * must be set through SetTag or Update before Read, Write or Sync, because all three take their
 * position from it. Read walks the items in order from one starting position and also gives
 * reflexive items the tag's magic. PopulatePanel builds a viewer for each item whose type is
 * enabled in a ViewType mask. RepopulatePanel later points the viewers already in a panel at this
 * instance's items by name, so the display can be refreshed without being rebuilt.
 */
using System;
using System.Collections.Generic;

using LazyIO;
using YeloDebug;
using System.Windows.Forms;

namespace HaloMap
{
    public abstract class Meta : LazyIO.LazyIO
    {
        /// <summary>
        /// The tag is set only through SetTag or Update. Read and Write throw while it is null.
        /// </summary>
        public Tag Tag
        {
            get;
            private set;
        }

        // These are optional for advanced edit usage.
        public string Author
        {
            get;
            set;
        }
        public string TagClass
        {
            get;
            set;
        }
        public string Version
        {
            get;
            set;
        }

        public Meta()
        {
            // The attributes come from the concrete subclass, not its bases, because inherit is
            // false. Only the first attribute is tested for being a PluginAttribute.
            object[] attributes = this.GetType().GetCustomAttributes(false);
            PluginAttribute pa = attributes.Length > 0 ? attributes[0] as PluginAttribute : null;
            
            if (attributes.Length > 0)
            {
                if (pa != null)
                {
                    Author = pa.Author;
                    TagClass = pa.Class;
                    Version = pa.Version;
                }
            }
            else
            {
                Author = "Unkown";
                // When the subclass has no attributes at all, the tag class falls back to the full
                // type name, namespace included.
                TagClass = this.GetType().ToString();
                Version = "0";
            }
        }

        public void Update(Tag update, EndianReader br)
        {
            // The tag is set first so that Read finds it and takes its offset from it.
            SetTag(update);
            Read(br);
        }

        public void SetTag(Tag tag)
        {
            Tag = tag;
        }

        public sealed override void Read(EndianReader br)
        {
            if (Tag == null)
            {
                throw new NullReferenceException("Tag cannot be null when reading a plugin");
            }

            // The position is set once, here. Each item then reads on from wherever the previous
            // one left the stream, so the order of Items must match the order of the data.
            br.BaseStream.Position = Tag.MetaOffset;
            foreach (IMetaItem item in Items)
            {
                Type itemType = item.GetType();
                // Reflexive<> is matched through its generic definition, because each closed type
                // such as Reflexive<X> is a different Type. These items are read through
                // IMagicReadWrite with Tag.Magic as an extra argument, and all other items use the
                // plain Read.
                if (itemType.IsGenericType && (itemType.GetGenericTypeDefinition() == typeof(Reflexive<>)))
                {
                    IMagicReadWrite rw = (IMagicReadWrite)item;
                    rw.Read(br, Tag.Magic);
                }
                else
                {
                    item.Read(br);
                }
            }
        }

        public sealed override void Write(EndianWriter bw)
        {
            if (Tag == null)
            {
                throw new NullReferenceException("Tag cannot be null when writing a plugin");
            }

            // Only the starting position is set here. The items are then written by base.Write.
            bw.BaseStream.Position = Tag.MetaOffset;
            base.Write(bw);
        }

        public void Sync(Xbox xbox, EndianReader br)
        {
            // The bytes are read from the stream at MetaOffset and sent to the Xbox at
            // RawMetaOffset. For example, with Magic 0x1000 and RawMetaOffset 0x5000, 0x4000 is
            // read in the stream and 0x5000 is written in memory. Only what the stream already
            // holds at that range is sent, so edits reach the Xbox only after they are in that
            // stream.
            br.BaseStream.Position = Tag.MetaOffset;
            xbox.Setmem((uint)Tag.RawMetaOffset, br.ReadBytes(Tag.MetaSize));
        }

        /// <summary>
        /// Builds one viewer per item whose type is enabled in viewing. Hidden items are shown only
        /// when the Show flag is set.
        /// </summary>
        public void PopulatePanel(HaloPanel panel, ViewType viewing, TagList tags, StringList strings)
        {
            // Show is tested like the type bits, so adding it to a mask that enables only some
            // types shows hidden items of those types too.
            bool showHidden = (viewing & ViewType.Show) == ViewType.Show;

            // The panel stays hidden while its controls are replaced and is shown again at the
            // end. BeginUpdate and SuspendLayout are paired with ResumeLayout and EndUpdate below.
            panel.Visible = false;

            panel.BeginUpdate();
            panel.SuspendLayout();

            // The viewers being dropped are disposed, so their handles are released.
            for (int i = panel.Controls.Count - 1; i >= 0; i--)
                panel.Controls[i].Dispose();
            // In WinForms, disposing a child control removes it from its parent's Controls, which
            // is why the loop above runs from the end. Clear then empties whatever is left.
            panel.Controls.Clear();

            foreach (IMetaItem item in Items)
            {
                // Hidden items are skipped whenever Show is absent, whatever their type.
                if (!item.Visible && !showHidden)
                    continue;
                // The branches are tested in order and the first match wins, so an item that
                // passes more than one test gets only the earliest viewer. An item that matches
                // none gets no viewer.
                if (item is LazyIO.Byte)
                {
                    // A viewer is made only when this type's bit is set in the mask. Otherwise the
                    // item is skipped and nothing marks its place.
                    if ((ViewType.Byte & viewing) == ViewType.Byte)
                    {
                        var v = new NumberViewer<byte>();
                        v.SetObject((LazyIO.Byte)item);
                        panel.Controls.Add(v);
                        // For viewers docked to the top, as BitMaskViewer is, bringing each new
                        // one to the front puts it below those added before. The panel then lists
                        // viewers in Items order from top to bottom.
                        v.BringToFront();
                    }
                }
                else if (item is LazyIO.Short)
                {
                    // Each number type has its own bit in the mask, so for example Short and
                    // UShort can be shown or hidden separately.
                    if ((ViewType.Short & viewing) == ViewType.Short)
                    {
                        var v = new NumberViewer<short>();
                        v.SetObject((LazyIO.Short)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is LazyIO.UShort)
                {
                    if ((ViewType.UShort & viewing) == ViewType.UShort)
                    {
                        var v = new NumberViewer<ushort>();
                        v.SetObject((LazyIO.UShort)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is LazyIO.Int)
                {
                    if ((ViewType.Int & viewing) == ViewType.Int)
                    {
                        var v = new NumberViewer<int>();
                        v.SetObject((LazyIO.Int)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is LazyIO.UInt)
                {
                    if ((ViewType.UInt & viewing) == ViewType.UInt)
                    {
                        var v = new NumberViewer<uint>();
                        v.SetObject((LazyIO.UInt)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is LazyIO.Float)
                {
                    if ((ViewType.Float & viewing) == ViewType.Float)
                    {
                        var v = new NumberViewer<float>();
                        v.SetObject((LazyIO.Float)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is StringID)
                {
                    // A string ID viewer gets the map's string list.
                    if ((ViewType.StringID & viewing) == ViewType.StringID)
                    {
                        var v = new SIDViewer(strings);
                        v.SetObject((StringID)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is Dependency)
                {
                    // Dependency is tested before Ident. Both get an IdentViewer built on the
                    // map's tag list.
                    if ((ViewType.Dependency & viewing) == ViewType.Dependency)
                    {
                        var v = new IdentViewer(tags);
                        v.SetObject((Dependency)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is Ident)
                {
                    if ((ViewType.Ident & viewing) == ViewType.Ident)
                    {
                        var v = new IdentViewer(tags);
                        v.SetObject((Ident)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is BitMask8)
                {
                    // The byte type argument makes the viewer's type label read BitMask8.
                    if ((ViewType.BitMask8 & viewing) == ViewType.BitMask8)
                    {
                        var v = new BitMaskViewer<byte>();
                        v.SetObject((BitMask8)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is BitMask16)
                {
                    if ((ViewType.BitMask16 & viewing) == ViewType.BitMask16)
                    {
                        // With short as the type argument, the viewer labels itself BitMask16.
                        var v = new BitMaskViewer<short>();
                        v.SetObject((BitMask16)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is BitMask32)
                {
                    if ((ViewType.BitMask32 & viewing) == ViewType.BitMask32)
                    {
                        var v = new BitMaskViewer<int>();
                        v.SetObject((BitMask32)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is Enum8)
                {
                    // Enums get an EnumViewer whose type argument is 8, 16 or 32 bits wide, in the
                    // same way as the bit masks.
                    if ((ViewType.Enum8 & viewing) == ViewType.Enum8)
                    {
                        var v = new EnumViewer<byte>();
                        v.SetObject((Enum8)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is Enum16)
                {
                    if ((ViewType.Enum16 & viewing) == ViewType.Enum16)
                    {
                        var v = new EnumViewer<short>();
                        v.SetObject((Enum16)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item is Enum32)
                {
                    if ((ViewType.Enum32 & viewing) == ViewType.Enum32)
                    {
                        var v = new EnumViewer<int>();
                        v.SetObject((Enum32)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
                else if (item.GetType().IsGenericType && (item.GetType().GetGenericTypeDefinition() == typeof(Reflexive<>)))
                {
                    // Reflexive items are matched through their generic definition, whatever their
                    // element type.
                    if ((ViewType.Reflexive & viewing) == ViewType.Reflexive)
                    {
                        var v = new ReflexiveViewer(tags, strings);
                        // The viewer takes the reflexive as a non-generic IList, so this cast
                        // needs Reflexive<> to implement that interface.
                        v.SetObject((System.Collections.IList)item);
                        panel.Controls.Add(v);
                        v.BringToFront();
                    }
                }
            }

            // Layout is resumed with a layout pass, so the docked viewers are arranged before the
            // panel is shown again.
            panel.ResumeLayout(true);
            panel.EndUpdate();

            panel.Visible = true;
        }

        public void RepopulatePanel(HaloPanel panel)
        {
            // Only existing viewers are updated. None is created or removed, so the panel must
            // already hold viewers from an earlier PopulatePanel with the same item names. For
            // each viewer, the first item whose name matches and whose type fits gets bound to it.
            // An item with the right name but the wrong type is passed over. When no item fits,
            // the viewer keeps its old object.
            panel.BeginUpdate();
            foreach (Control c in panel.Controls)
            {
                Type controlType = c.GetType();
                // Generic viewers are matched on their definition and then their type argument.
                // For example, BitMaskViewer<short> is paired only with BitMask16 items, just as
                // PopulatePanel created it.
                if (controlType.IsGenericType)
                {
                    if (controlType.GetGenericTypeDefinition() == typeof(BitMaskViewer<>))
                    {
                        if (controlType.GetGenericArguments()[0] == typeof(byte))
                        {
                            var v = (BitMaskViewer<byte>)c;
                            foreach (IMetaItem item in Items)
                            {
                                // The names are compared with string.Equals, so case matters. When
                                // several items share a name, the first one of the right type
                                // wins.
                                if (item.Name.Equals(v.ObjectName))
                                {
                                    if (item is BitMask8)
                                    {
                                        v.SetObject((BitMask8)item);
                                        // Once a match is found, the search stops for this viewer.
                                        break;
                                    }
                                }
                            }
                        }
                        else if (controlType.GetGenericArguments()[0] == typeof(short))
                        {
                            var v = (BitMaskViewer<short>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(v.ObjectName))
                                {
                                    if (item is BitMask16)
                                    {
                                        v.SetObject((BitMask16)item);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (controlType.GetGenericArguments()[0] == typeof(int))
                        {
                            var v = (BitMaskViewer<int>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(v.ObjectName))
                                {
                                    if (item is BitMask32)
                                    {
                                        v.SetObject((BitMask32)item);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (controlType.GetGenericTypeDefinition() == typeof(EnumViewer<>))
                    {
                        // The EnumViewer branches follow the same byte, short and int pattern as
                        // the bit masks above.
                        if (controlType.GetGenericArguments()[0] == typeof(byte))
                        {
                            var v = (EnumViewer<byte>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(v.ObjectName))
                                {
                                    if (item is Enum8)
                                    {
                                        v.SetObject((Enum8)item);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (controlType.GetGenericArguments()[0] == typeof(short))
                        {
                            var v = (EnumViewer<short>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(v.ObjectName))
                                {
                                    if (item is Enum16)
                                    {
                                        v.SetObject((Enum16)item);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (controlType.GetGenericArguments()[0] == typeof(int))
                        {
                            var v = (EnumViewer<int>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(v.ObjectName))
                                {
                                    if (item is Enum32)
                                    {
                                        v.SetObject((Enum32)item);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (controlType.GetGenericTypeDefinition() == typeof(NumberViewer<>))
                    {
                        // NumberViewer has six type arguments to match, one for each number type
                        // that PopulatePanel creates.
                        if (controlType.GetGenericArguments()[0] == typeof(byte))
                        {
                            var v = (NumberViewer<byte>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(v.ObjectName))
                                {
                                    if (item is LazyIO.Byte)
                                    {
                                        v.SetObject((LazyIO.Byte)item);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (controlType.GetGenericArguments()[0] == typeof(short))
                        {
                            var v = (NumberViewer<short>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(v.ObjectName))
                                {
                                    if (item is LazyIO.Short)
                                    {
                                        v.SetObject((LazyIO.Short)item);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (controlType.GetGenericArguments()[0] == typeof(ushort))
                        {
                            var v = (NumberViewer<ushort>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(v.ObjectName))
                                {
                                    if (item is LazyIO.UShort)
                                    {
                                        v.SetObject((LazyIO.UShort)item);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (controlType.GetGenericArguments()[0] == typeof(int))
                        {
                            var v = (NumberViewer<int>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(v.ObjectName))
                                {
                                    if (item is LazyIO.Int)
                                    {
                                        v.SetObject((LazyIO.Int)item);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (controlType.GetGenericArguments()[0] == typeof(uint))
                        {
                            var v = (NumberViewer<uint>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(v.ObjectName))
                                {
                                    if (item is LazyIO.UInt)
                                    {
                                        v.SetObject((LazyIO.UInt)item);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (controlType.GetGenericArguments()[0] == typeof(float))
                        {
                            var v = (NumberViewer<float>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(v.ObjectName))
                                {
                                    if (item is LazyIO.Float)
                                    {
                                        v.SetObject((LazyIO.Float)item);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (c is IdentViewer)
                {
                    // Only items that pass the Ident test are bound to an IdentViewer here,
                    // including viewers that PopulatePanel built for Dependency items.
                    var v = (IdentViewer)c;
                    foreach (IMetaItem item in Items)
                    {
                        if (item.Name.Equals(v.ObjectName))
                        {
                            if (item is Ident)
                            {
                                v.SetObject((Ident)item);
                                break;
                            }
                        }
                    }
                }
                else if (c is SIDViewer)
                {
                    // A string ID viewer keeps the string list it was built with. Only its object
                    // is replaced.
                    var v = (SIDViewer)c;
                    foreach (IMetaItem item in Items)
                    {
                        if (item.Name.Equals(v.ObjectName))
                        {
                            if (item is StringID)
                            {
                                v.SetObject((StringID)item);
                                break;
                            }
                        }
                    }
                }
                else if (c is ReflexiveViewer)
                {
                    var v = (ReflexiveViewer)c;
                    foreach (IMetaItem item in Items)
                    {
                        // Name and reflexive type are tested together, so an item with the same
                        // name but another type does not end the search.
                        if (item.Name.Equals(v.ObjectName) &&
                            (item.GetType().IsGenericType && item.GetType().GetGenericTypeDefinition() == typeof(Reflexive<>)))
                        {
                            v.SetObject((System.Collections.IList)item);
                            break;
                        }
                    }
                }
            }
            // This closes the BeginUpdate at the top. No Visible toggling or layout suspension is
            // done here, unlike in PopulatePanel.
            panel.EndUpdate();
        }
    }
}
