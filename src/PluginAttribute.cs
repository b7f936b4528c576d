/*
 * Attribute carrying a plugin's author, tag class and version; the numeric version is stored as
 * text using current culture formatting.
 */
using System;

namespace HaloMap
{
    public class PluginAttribute : Attribute
    {
        public string Author { get; set; }
        public string Class { get; set; }
        public string Version { get; set; }

        public PluginAttribute(string author, string tagClass, double version)
        {
            Author = author;
            Class = tagClass;
            Version = version.ToString();
        }
    }
}
