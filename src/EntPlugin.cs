/*
 * Builds a flat item layout from an XML plugin file. The constructor loads the whole file into
 * memory and walks its nodes once. For each recognised element it appends a new, unread item to
 * Items, named and flagged visible from its attributes, so Items follows the elements' document
 * order. Struct wrappers add nothing themselves, but their child elements are still visited, which
 * flattens nesting. The plugin element supplies Author, Version and TagClass instead of an item.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using LazyIO;

namespace HaloMap
{
    /// <summary>
    /// Items and the plugin properties are inherited; this class only fills them.
    /// </summary>
    public class EntPlugin : Meta
    {
        /// <summary>
        /// Does all parsing here, so a missing file or malformed XML throws out of the constructor.
        /// </summary>
        public EntPlugin(string filepath)
        {
            // Reading all bytes first means the file is closed before parsing starts, and the
            // XmlTextReader works on a MemoryStream.
            XmlTextReader xmlReader = new XmlTextReader(new MemoryStream(File.ReadAllBytes(filepath)));
            // Whitespace nodes are skipped, so only elements and other content nodes reach the
            // switch.
            xmlReader.WhitespaceHandling = WhitespaceHandling.None;
            // With no resolver, external DTDs and entities are not fetched.
            xmlReader.XmlResolver = null;

            // Replaces any earlier list, so every plugin starts with no items.
            Items = new List<IMetaItem>();

            // Read walks every node depth-first; end tags and text fall through the outer switch
            // untouched.
            while (xmlReader.Read())
            {
                // Only element starts are acted on, and their attributes are read while the reader
                // is still positioned on the element.
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            // Lowercasing makes element names case-insensitive, so Byte and BYTE
                            // match the byte case; unrecognised names are skipped silently.
                            switch (xmlReader.Name.ToLower())
                            {
                                #region Struct (ignore)
                                // ignore struct, we're storing it flat
                                case "struct": break;
                                #endregion

                                #region Plugin Attributes
                                // Sets metadata only and adds no item; a second plugin element
                                // would overwrite these values.
                                case "plugin":
                                    {
                                        // GetAttribute returns null for a missing attribute, so an
                                        // absent author, version or class leaves these properties
                                        // null.
                                        Author = xmlReader.GetAttribute("author");
                                        Version = xmlReader.GetAttribute("version");
                                        TagClass = xmlReader.GetAttribute("class");
                                        break;
                                    }
                                #endregion

                                #region Number Types
                                // Same pattern as each number case below: create the item, copy
                                // the name attribute, set visibility, append.
                                case "byte":
                                    {
                                        LazyIO.Byte xmlByte = new LazyIO.Byte();
                                        xmlByte.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        // Only the exact, case-sensitive text "true" makes an item
                                        // visible; a missing attribute, "True" or "1" all leave it
                                        // hidden.
                                        xmlByte.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlByte);
                                    } break;

                                // Signed and unsigned variants are separate element names, so
                                // short and ushort produce different item types.
                                case "short":
                                    {
                                        Short xmlShort = new Short();
                                        xmlShort.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlShort.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlShort);
                                    } break;

                                case "ushort":
                                    {
                                        UShort xmlUShort = new UShort();
                                        xmlUShort.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlUShort.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlUShort);
                                    } break;

                                case "int":
                                    {
                                        Int xmlInt = new Int();
                                        xmlInt.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlInt.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlInt);
                                    } break;

                                case "uint":
                                    {
                                        UInt xmlUInt = new UInt();
                                        xmlUInt.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlUInt.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlUInt);
                                    } break;

                                case "float":
                                    {
                                        Float xmlFloat = new Float();
                                        xmlFloat.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlFloat.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlFloat);
                                    } break;
                                #endregion

                                #region BitMask Types
                                // A new BitMask8 already holds eight entries, Bit 0 to Bit 7,
                                // because its constructor runs AddBits; no bit names are read from
                                // the XML.
                                case "bitmask8":
                                    {
                                        BitMask8 xmlBitmask8 = new BitMask8();
                                        xmlBitmask8.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlBitmask8.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlBitmask8);
                                    } break;

                                // BitMask16 likewise starts with sixteen generic bit names.
                                case "bitmask16":
                                    {
                                        BitMask16 xmlBitMask16 = new BitMask16();
                                        xmlBitMask16.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlBitMask16.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlBitMask16);
                                    } break;

                                // Plain bitmask is an alias for bitmask32, giving thirty-two
                                // generic bits.
                                case "bitmask": 
                                case "bitmask32":
                                    {
                                        BitMask32 xmlBitMask32 = new BitMask32();
                                        xmlBitMask32.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlBitMask32.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlBitMask32);
                                    } break;
                                #endregion

                                #region Enum Types
                                // Enum8 reads and writes a single byte; no option list is taken
                                // from the XML.
                                case "enum8":
                                    {
                                        Enum8 xmlEnum8 = new Enum8();
                                        xmlEnum8.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlEnum8.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlEnum8);
                                    } break;

                                // Enum16 covers two bytes, read with ReadInt16.
                                case "enum16":
                                    {
                                        Enum16 xmlEnum16 = new Enum16();
                                        xmlEnum16.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlEnum16.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlEnum16);
                                    } break;

                                // Plain enum falls through to the enum32 case.
                                case "enum":
                                case "enum32":
                                    {
                                        Enum32 xmlEnum32 = new Enum32();
                                        xmlEnum32.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlEnum32.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlEnum32);
                                    } break;
                                #endregion

                                #region StringID Types
                                // A StringID spans four bytes: a 16-bit index, one skipped byte
                                // and a length byte.
                                case "stringid":
                                    {
                                        StringID xmlStringID = new StringID();
                                        xmlStringID.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlStringID.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlStringID);
                                    } break;
                                #endregion

                                #region Unused Values
                                // Padding entries skip the visible attribute entirely.
                                case "unused":
                                    {
                                        // Four is the fallback size when the size attribute is
                                        // missing or not a whole number.
                                        int size = 4;
                                        // int.Parse throws on a null, non-numeric or out-of-range
                                        // attribute, and the empty catch keeps the fallback of 4
                                        // in each case; e.g. size="0x10" also ends up as 4.
                                        try
                                        {
                                            size = int.Parse(xmlReader.GetAttribute("size"));
                                        }
                                        catch { }

                                        // The parsed or fallback size is fixed when the item is
                                        // constructed.
                                        Unused xmlUnused = new Unused(size);
                                        // The item's name comes from the offset attribute, not
                                        // from name.
                                        xmlUnused.Name = xmlReader.GetAttribute("offset");
                                        Items.Add(xmlUnused);
                                    } break;
                                #endregion

                                #region Unknown Values
                                // The undefined element maps to an Unknown item.
                                case "undefined":
                                    {
                                        Unknown xmlUnknown = new Unknown();
                                        xmlUnknown.Name = xmlReader.GetAttribute("name");
                                        string visible = xmlReader.GetAttribute("visible");
                                        xmlUnknown.Visible = !string.IsNullOrEmpty(visible) && visible.Equals("true");
                                        Items.Add(xmlUnknown);
                                    } break;
                                #endregion
                            }
                        } break;
                }
            }
        }
    }
}
