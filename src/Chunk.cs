/*
 * Models a fixed-layout block of meta as an ordered list of IMetaItem fields, reads those fields
 * in sequence from an EndianReader, and builds WinForms viewers for them. Read walks Items in
 * order and hands each Reflexive the chunk's Magic, so the chunks that reflexive loads receive the
 * same value, and the magic flows down through every level of nesting. PopulatePanel discards a
 * HaloPanel's controls and creates one viewer per item that passes the ViewType filter.
 * RepopulatePanel keeps the existing viewers and rebinds each one to the item with the same name
 * and kind. Both methods bracket their work with the panel's BeginUpdate and EndUpdate, which
 * suppress painting in between.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using LazyIO;
using System.Diagnostics;

namespace HaloMap
{
    /// <summary>
    /// Subclasses supply their fields through Items, which is inherited from LazyIO.LazyIO; the
    /// order of Items is the order in which the fields are read, sized and displayed.
    /// </summary>
    public abstract class Chunk : LazyIO.LazyIO, IMagicReadWrite
    {
        /// <summary>
        /// Passed on to every Reflexive item during Read, where it is subtracted from the
        /// reflexive's stored offset to locate its chunks; it stays 0 unless it is set before
        /// Read(br) or through Read(br, magic).
        /// </summary>
        public int Magic { get; set; }
        /// <summary>
        /// Recomputed on every access by summing the items, so it reflects chunks that have been
        /// added to or removed from nested reflexives.
        /// </summary>
        public int Size { get { return GetSize(); } }
        public List<IMetaItem> ListOfItems { get { return Items; } }

        /// <summary>
        /// Adds up each item's Size, and an empty Items gives 0. A Reflexive reports 8 plus its
        /// chunks' sizes, so a chunk holding only one reflexive with two 12-byte chunks gives 8 +
        /// 24 = 32.
        /// </summary>
        private int GetSize()
        {
            int size = 0;
            foreach (IMetaItem item in this.Items)
            {
                size += item.Size;
            }
            return size;
        }
        public sealed override void Read(EndianReader br)//must seal it so it uses the sealed method in LazyIO 
        {
            foreach (IMetaItem item in this.Items)
            {
                Type t = item.GetType();
                // Reflexive<T> is generic, so it is recognised by its generic type definition,
                // which matches every T. Those items go through the magic-taking overload so their
                // child chunks are found and read with this chunk's Magic. Every other item reads
                // itself from the current position, which advances the stream field by field.
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Reflexive<>))
                {
                    IMagicReadWrite reflexive = (IMagicReadWrite)item;
                    reflexive.Read(br, Magic);
                }
                else
                {
                    item.Read(br);
                }
            }
        }
        /// <summary>
        /// Sets Magic before reading so that Read(br) forwards it to nested reflexives; Reflexive
        /// calls this overload for each child chunk it creates.
        /// </summary>
        public void Read(EndianReader br, int magic)
        {
            Magic = magic;
            Read(br);
        }
        /// <summary>
        /// Rebuilds the panel from scratch. viewing is a flag set: Show makes hidden items appear
        /// as well, and each per-type flag decides whether that kind of item gets a viewer. An item
        /// that matches no branch gets no control.
        /// </summary>
        public void PopulatePanel(HaloPanel panel, ViewType viewing, TagList tags, StringList strings)
        {
            // Example: if viewing holds Int and Float but not Show, an Int item whose Visible is
            // false is skipped, a visible Int gets a NumberViewer<int>, and a visible Short gets
            // nothing.
            bool showChecked = (ViewType.Show & viewing) == ViewType.Show;

            // Painting is suppressed and the panel is hidden while the controls are added, so the
            // viewers do not appear on screen one at a time.
            panel.BeginUpdate();
            panel.Visible = false;

            // The viewers being dropped are disposed, so their handles are released.
            for (int i = panel.Controls.Count - 1; i >= 0; i--)
                panel.Controls[i].Dispose();
            // Disposing a control removes it from panel.Controls, which is why the loop above
            // walks backwards; this Clear call then empties whatever remains.
            panel.Controls.Clear();
            // Each item is tested against the kinds in turn and gets at most one viewer, from the
            // first branch that matches.
            foreach (IMetaItem item in this.Items)
            {
                if (!item.Visible && !showChecked)//if visible is off check the show checkbox
                    continue;

                // LazyIO.Byte is written out in full because the using System directive also
                // brings System.Byte into scope.
                if (item is LazyIO.Byte)
                {
                    if ((ViewType.Byte & viewing) == ViewType.Byte)
                    {
                        NumberViewer<byte> viewer = new NumberViewer<byte>();
                        viewer.SetObject((LazyIO.Byte)item);
                        panel.Controls.Add(viewer);
                        // BringToFront moves the new viewer to the front of the z-order. For
                        // viewers docked to the top, such as EnumViewer, this docks it below the
                        // ones already added, so the viewers appear top to bottom in Items order.
                        viewer.BringToFront();
                    }
                }
                else if (item is Short)
                {
                    if ((ViewType.Short & viewing) == ViewType.Short)
                    {
                        NumberViewer<short> viewer = new NumberViewer<short>();
                        viewer.SetObject((Short)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item is UShort)
                {
                    if ((ViewType.UShort & viewing) == ViewType.UShort)
                    {
                        NumberViewer<ushort> viewer = new NumberViewer<ushort>();
                        viewer.SetObject((UShort)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item is Int)
                {
                    if ((ViewType.Int & viewing) == ViewType.Int)
                    {
                        NumberViewer<int> viewer = new NumberViewer<int>();
                        viewer.SetObject((Int)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item is UInt)
                {
                    if ((ViewType.UInt & viewing) == ViewType.UInt)
                    {
                        NumberViewer<uint> viewer = new NumberViewer<uint>();
                        viewer.SetObject((UInt)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item is Float)
                {
                    if ((ViewType.Float & viewing) == ViewType.Float)
                    {
                        NumberViewer<float> viewer = new NumberViewer<float>();
                        viewer.SetObject((Float)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if(item is StringID)
                {
                    if ((ViewType.StringID & viewing) == ViewType.StringID)
                    {
                        // String IDs are displayed through the StringList, so the viewer receives
                        // it when constructed.
                        SIDViewer viewer = new SIDViewer(strings);
                        viewer.SetObject((StringID)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item is Dependency)
                {
                    // Dependency items share the IdentViewer built on the TagList with Ident items
                    // below; each kind is gated by its own ViewType flag.
                    if ((ViewType.Dependency & viewing) == ViewType.Dependency)
                    {
                        IdentViewer viewer = new IdentViewer(tags);
                        viewer.SetObject((Dependency)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item is Ident)
                {
                    if ((ViewType.Ident & viewing) == ViewType.Ident)
                    {
                        IdentViewer viewer = new IdentViewer(tags);
                        viewer.SetObject((Ident)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item is BitMask8)
                {
                    if ((ViewType.BitMask8 & viewing) == ViewType.BitMask8)
                    {
                        // The BitMask and Enum viewers are typed by the width of the value: byte
                        // for 8-bit, short for 16-bit and int for 32-bit items.
                        BitMaskViewer<byte> viewer = new BitMaskViewer<byte>();
                        viewer.SetObject((BitMask8)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item is BitMask16)
                {
                    if ((ViewType.BitMask16 & viewing) == ViewType.BitMask16)
                    {
                        BitMaskViewer<short> viewer = new BitMaskViewer<short>();
                        viewer.SetObject((BitMask16)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item is BitMask32)
                {
                    if ((ViewType.BitMask32 & viewing) == ViewType.BitMask32)
                    {
                        BitMaskViewer<int> viewer = new BitMaskViewer<int>();
                        viewer.SetObject((BitMask32)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item is Enum8)
                {
                    if ((ViewType.Enum8 & viewing) == ViewType.Enum8)
                    {
                        EnumViewer<byte> viewer = new EnumViewer<byte>();
                        viewer.SetObject((Enum8)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item is Enum16)
                {
                    if ((ViewType.Enum16 & viewing) == ViewType.Enum16)
                    {
                        EnumViewer<short> viewer = new EnumViewer<short>();
                        viewer.SetObject((Enum16)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item is Enum32)
                {
                    if ((ViewType.Enum32 & viewing) == ViewType.Enum32)
                    {
                        EnumViewer<int> viewer = new EnumViewer<int>();
                        viewer.SetObject((Enum32)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
                else if (item.GetType().IsGenericType && item.GetType().GetGenericTypeDefinition() == typeof(Reflexive<>))
                {
                    if ((ViewType.Reflexive & viewing) == ViewType.Reflexive)
                    {
                        ReflexiveViewer viewer = new ReflexiveViewer(tags,strings);
                        viewer.SetObject((System.Collections.IList)item);
                        panel.Controls.Add(viewer);
                        viewer.BringToFront();
                    }
                }
            }
            // The panel is shown again before painting is re-enabled; HaloPanel's EndUpdate only
            // clears its suppression flag and does not request a repaint itself.
            panel.Visible = true;
            panel.EndUpdate();
        }
        /// <summary>
        /// Refreshes an existing panel after the items have changed, without creating or removing
        /// controls. Each viewer is rebound to the first item whose Name equals the viewer's
        /// ObjectName and whose kind matches the viewer's type. A viewer with no such item keeps
        /// the object it had, and viewers for duplicate names all bind to the first item with that
        /// name.
        /// </summary>
        public void RepopulatePanel(HaloPanel panel)
        {
            panel.BeginUpdate();
            foreach (Control c in panel.Controls)
            {
                Type t = c.GetType();
                // Generic viewers are told apart by their generic type definition and then by
                // their single type argument. That argument must match the value type
                // PopulatePanel used for the item kind, so, for example, a NumberViewer<ushort>
                // binds only to a UShort.
                if (t.IsGenericType)
                {
                    if (t.GetGenericTypeDefinition() == typeof(BitMaskViewer<>))
                    {
                        if (t.GetGenericArguments()[0] == typeof(byte))
                        {
                            BitMaskViewer<byte> viewer = (BitMaskViewer<byte>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(viewer.ObjectName) && item is BitMask8)
                                {
                                    viewer.SetObject((BitMask8)item);
                                    break;
                                }
                            }
                        }
                        else if (t.GetGenericArguments()[0] == typeof(short))
                        {
                            BitMaskViewer<short> viewer = (BitMaskViewer<short>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(viewer.ObjectName) && item is BitMask16)
                                {
                                    viewer.SetObject((BitMask16)item);
                                    break;
                                }
                            }
                        }
                        else if (t.GetGenericArguments()[0] == typeof(int))
                        {
                            BitMaskViewer<int> viewer = (BitMaskViewer<int>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(viewer.ObjectName) && item is BitMask32)
                                {
                                    viewer.SetObject((BitMask32)item);
                                    break;
                                }
                            }
                        }

                    }
                    else if (t.GetGenericTypeDefinition() == typeof(EnumViewer<>))
                    {
                        if (t.GetGenericArguments()[0] == typeof(byte))
                        {
                            EnumViewer<byte> viewer = (EnumViewer<byte>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(viewer.ObjectName) && item is Enum8)
                                {
                                    viewer.SetObject((Enum8)item);
                                    break;
                                }
                            }
                        }
                        else if (t.GetGenericArguments()[0] == typeof(short))
                        {
                            EnumViewer<short> viewer = (EnumViewer<short>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(viewer.ObjectName) && item is Enum16)
                                {
                                    viewer.SetObject((Enum16)item);
                                    break;
                                }
                            }
                        }
                        else if (t.GetGenericArguments()[0] == typeof(int))
                        {
                            EnumViewer<int> viewer = (EnumViewer<int>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(viewer.ObjectName) && item is Enum32)
                                {
                                    viewer.SetObject((Enum32)item);
                                    break;
                                }
                            }
                        }

                    }
                    else if (t.GetGenericTypeDefinition() == typeof(NumberViewer<>))
                    {
                        if (t.GetGenericArguments()[0] == typeof(byte))
                        {
                            NumberViewer<byte> viewer = (NumberViewer<byte>)c;
                            foreach(IMetaItem item in Items)
                            {
                                if (item.Name.Equals(viewer.ObjectName) && item is LazyIO.Byte)
                                {
                                    viewer.SetObject((LazyIO.Byte)item);
                                    break;
                                }
                            }
                        }
                        else if (t.GetGenericArguments()[0] == typeof(short))
                        {
                            NumberViewer<short> viewer = (NumberViewer<short>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(viewer.ObjectName) && item is Short)
                                {
                                    viewer.SetObject((Short)item);
                                    break;
                                }
                            }
                        }
                        else if (t.GetGenericArguments()[0] == typeof(ushort))
                        {
                            NumberViewer<ushort> viewer = (NumberViewer<ushort>)c;
                            foreach (IMetaItem item in Items)
                            {
                                if (item.Name.Equals(viewer.ObjectName) && item is UShort)
                                {
                                    viewer.SetObject((UShort)item);
                                    break;
                                }
                            }
                        }
                        else if (t.GetGenericArguments()[0] == typeof(int))
                        {
                            NumberViewer<int> viewer = (NumberViewer<int>)c;
                            foreach(IMetaItem item in Items)
                            {
                                if (item.Name.Equals(viewer.ObjectName) && item is Int)
                                {
                                    viewer.SetObject((Int)item);
                                    break;
                                }
                            }
                        }
                        else if (t.GetGenericArguments()[0] == typeof(uint))
                        {
                            NumberViewer<uint> viewer = (NumberViewer<uint>)c;
                            foreach(IMetaItem item in Items)
                            {
                                if(item.Name.Equals(viewer.ObjectName)&&item is UInt)
                                {
                                    viewer.SetObject((UInt)item);
                                    break;
                                }
                            }
                        }
                        else if (t.GetGenericArguments()[0] == typeof(float))
                        {
                            NumberViewer<float> viewer = (NumberViewer<float>)c;
                            foreach(IMetaItem item in Items)
                            {
                                if(item.Name.Equals(viewer.ObjectName)&&item is Float)
                                {
                                    viewer.SetObject((Float)item);
                                    break;
                                }
                            }
                        }
                    }
                }
                // Non-generic viewers are checked in a separate chain that runs for every control
                // after the generic one; an IdentViewer is rebound only to an item that is an
                // Ident.
                if (c is IdentViewer)
                {
                    IdentViewer viewer = (IdentViewer)c;
                    foreach (IMetaItem item in Items)
                    {
                        if (item.Name.Equals(viewer.ObjectName) && item is Ident)
                        {
                            viewer.SetObject((Ident)item);
                            break;
                        }
                    }
                }
                else if (c is SIDViewer)
                {
                    SIDViewer viewer = (SIDViewer)c;
                    foreach (IMetaItem item in Items)
                    {
                        if (item.Name.Equals(viewer.ObjectName) && item is StringID)
                        {
                            viewer.SetObject((StringID)item);
                            break;
                        }
                    }
                }
                else if (c is ReflexiveViewer)
                {
                    ReflexiveViewer viewer = (ReflexiveViewer)c;
                    foreach (IMetaItem item in Items)
                    {
                        // The reflexive test repeats the generic-definition check, so any
                        // Reflexive<T> with the matching name qualifies.
                        if (item.Name.Equals(viewer.ObjectName) && item.GetType().IsGenericType && item.GetType().GetGenericTypeDefinition() == typeof(Reflexive<>))
                        {
                            viewer.SetObject((System.Collections.IList)item);
                            break;
                        }
                    }
                }
            }
            // Unlike in PopulatePanel, the panel stays visible here, since the controls are
            // unchanged and only the objects behind them are replaced.
            panel.EndUpdate();
        }
    }
}
