/*
 * Hosts the editor controls for one tag's meta, reusing the existing controls when the next meta
 * has the same tag type.
 */
using System;
using LazyIO;

namespace HaloMap
{
    public class MetaPanel : HaloPanel
    {
        public string TagType { get; set; }

        public ViewType Viewing { get; set; }

        public MetaPanel()
        {
            TagType = "";
            Viewing = ViewType.All;
            AutoScroll = true;
            VerticalScroll.SmallChange = 15;
            VerticalScroll.LargeChange = 30;
        }

        public void LoadMeta(Meta meta, TagList tags, StringList strings)
        {
            if (meta == null) return;

            this.metaToView = meta;

            // TagType starts empty, so a first load normally builds from scratch. After that only
            // a change of type rebuilds, and Viewing is passed only on a full build.
            if(TagType.Equals(meta.Tag.Type))
            {
                meta.RepopulatePanel(this);
            }
            else
            {
                TagType = meta.Tag.Type;
                meta.PopulatePanel(this, Viewing, tags, strings);
            }
        }

        private TagList Tags { get; set; }
        private StringList Strings { get; set; }
        private Meta metaToView { get; set; }
    }
}
