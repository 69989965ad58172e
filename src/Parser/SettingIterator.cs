using System;
using System.Collections;
using System.Resources;
using System.Xml;
using System.Xml.XPath;
using Office12.Excel.PlugInFilter.Exceptions;

namespace Office12.Excel.Parser
{
    /// <summary>
    /// Parses the user's settings fragment into a table of name to value, with FontMappingRules
    /// stored as lcid to (font to replacement font).
    /// </summary>
    internal class SettingIterator
    {       
        /// <summary>
        /// Hash Table to hold all the settings type and values entered by the end user
        /// through Document options interface.
        /// </summary>
        private Hashtable m_Settings;

        /// <summary>
        /// Constructor to load the setting as needed by Excel Filter.
        /// </summary>
        /// <param name="settingString">
        /// All the setting value in string format that is to be iterated and wrote into m_Setting hash table for quick querying.
        /// </param>
        /// <param name="lcid">
        /// LCID of the target language
        /// </param>
        public SettingIterator(string settingString, int lcid)
        {
            // The lcid argument is not used.
            this.SetSettings(settingString);
        }

        #region # Public Properties #

        /// <summary>
        /// Hash table holding the settings that were loaded.
        /// </summary>
        public Hashtable Settings
        {
            get { return m_Settings; }            
        }
        #endregion

        #region # Private Methods #

        /// <summary>
        /// Add item to the m_Setting hash table
        /// </summary>
        /// <param name="sKey">
        /// Key with which the value is to be stored
        /// </param>
        /// <param name="sValue">
        /// Value to be stored by the key name specified as "sKey".
        /// </param>
        private void addSettings(string sKey, string sValue)
        {
            if (m_Settings == null)
            {
                m_Settings = new Hashtable();
            }
            // Hashtable.Add throws on a repeated key, so a setting element that appears twice
            // fails construction.
            m_Settings.Add(sKey, sValue);
        }

        /// <summary>
        /// Add item to the m_Setting hash table
        /// </summary>
        /// <param name="sKey">
        /// Key with which the value is to be stored
        /// </param>
        /// <param name="sValue">
        /// Value to be stored by the key name specified as "sKey".
        /// </param>
        private void addSettings(string sKey, Hashtable sValue)
        {
            if (m_Settings == null)
            {
                m_Settings = new Hashtable();
            }
            m_Settings.Add(sKey, sValue);
        }

        /// <summary>
        /// Iteration of the settings specified and storing into m_Setting hash table
        /// </summary>
        private string SetSettings(string Settingsstring)
        {
            String settingName = null;
            string value = null;

            // The settings are a list of sibling elements with no root, so they are wrapped to
            // make them a well-formed document.
            Settingsstring = Settingsstring.Insert(0, "<root>");
            Settingsstring = Settingsstring + "</root>";
            XmlDocument xmldoc = new XmlDocument();
            // External entities and DTDs are not resolved while the user-supplied string is
            // loaded.
            xmldoc.XmlResolver = null;
            try
            {                
                xmldoc.LoadXml(Settingsstring);
            }
            catch (Exception ex)
            {
                // The parse error is replaced with a generic message, and its details are dropped.
                throw new ExcelException(ExceptionConst.INVALID_SETTINGS);
            }

            XPathNavigator nav = xmldoc.CreateNavigator();
            nav.MoveToFirstChild();

            XPathNodeIterator it = nav.SelectChildren(XPathNodeType.Element);
            foreach (XPathNavigator settingNode in it)
            {
                settingName = settingNode.Name;

                //Check for MappingRules
                if (!settingName.Equals("FontMappingRules"))
                {
                    value = settingNode.Value;
                    if (String.IsNullOrEmpty(value))
                    {
                        // Empty values get defaults: 40 for MaxFontSize and SingleSize, 20 for
                        // MinFontSize, and "Default" for anything else.
                        if (settingName.Equals("MaxFontSize"))
                        {
                            value = "40";
                        }
                        else if (settingName.Equals("MinFontSize"))
                        {
                            value = "20";
                        }
                        else if (settingName.Equals("SingleSize"))
                        {
                            value = "40";
                        }
                        else
                        {
                            value = "Default";
                        }
                    }
                    // add to hashtable
                    this.addSettings(settingName, value);
                }
                //In Case of Mapping Rules Reading and updating hash Table accordingly
                else
                {
                    Hashtable FontMappingRulesTable = new Hashtable();
                    IterateFontMappingRulesSetting(settingNode, FontMappingRulesTable);
                    // add to hashtable
                    this.addSettings(settingName, FontMappingRulesTable);
                }
            }
            // Returns the last element name, or null if there are no elements. The constructor
            // ignores it.
            return settingName;
        }

        /// <summary>
        /// Iteration of the mapping rules settings specified and storing into m_Setting hash table
        /// </summary>
        /// <param name="fontMapper">
        /// Instance of XpathNavigator object
        /// </param>
        /// <param name="fontMapRules">
        /// Hash Table where final FontMapping rules are stored
        /// </param>
        private static void IterateFontMappingRulesSetting(XPathNavigator fontMapper, Hashtable fontMapRules)
        {
            ArrayList fontCollection;
            String lcidattr = null;
            string applyFontVal = "";

            XPathNodeIterator fontMapping = fontMapper.SelectChildren(XPathNodeType.Element);
            foreach (XPathNavigator fontMap in fontMapping)
            {
                // A clone is used so that moving to the attribute does not move the loop's
                // navigator.
                XPathNavigator attributeNav = fontMap.Clone();
                if (attributeNav.HasAttributes)
                {
                    // An element with no lcid attribute is skipped.
                    if (!attributeNav.MoveToAttribute("lcid", ""))
                        continue;

                    // get the lcid attribute in the FontMapping tag
                    lcidattr = attributeNav.Value;
                    if (lcidattr != null)
                    {
                        Hashtable tempFontMappingTable = new Hashtable();
                        fontCollection = new ArrayList();

                        // Get every child elements including the names of the fonts mapped the value
                        // named as 'ApplyFont'
                        applyFontVal = "";
                        XPathNodeIterator fontMappingChild = fontMap.SelectChildren(XPathNodeType.Element);
                        foreach (XPathNavigator fontMapType in fontMappingChild)
                        {
                            // "AllFonts" is stored under its own tag name as a wildcard key.
                            if (fontMapType.Name.Equals("AllFonts"))
                            {
                                fontCollection.Add(fontMapType.Name);
                            }
                            else if (fontMapType.Name.Equals("Font"))
                            {
                                fontCollection.Add(fontMapType.Value);
                            }
                            else if (fontMapType.Name.Equals("ApplyFont"))
                            {
                                // When there are several ApplyFont elements, the last one wins.
                                // When there are none, an empty string is mapped.
                                applyFontVal = fontMapType.Value;
                            }
                        }

                        // checks whether the lcid is already added
                        if (fontMapRules.ContainsKey(lcidattr))
                        {
                            // tempFontMappingTable is passed in but replaced inside the call. The
                            // result goes into fontMapRules.
                            GetFinalFontMappingRulesTable(lcidattr, fontMapRules, tempFontMappingTable, fontCollection, applyFontVal);
                        }
                        else
                        {
                            tempFontMappingTable = GetFontMappingTable(fontCollection, applyFontVal);
                            fontMapRules.Add(lcidattr, tempFontMappingTable);
                        }
                    } // end of lcid validation
                }
            }
        }

        /// <summary>
        /// Merge the fonts specified for that lcid
        /// </summary>
        /// <param name="tempFontMappingTable">
        /// Font mapping table that is to be updated including the new specifications
        /// </param>
        /// <param name="fontCollection">
        /// A collection of font name values to be updated
        /// </param>
        /// <param name="applyFontVal">
        /// 'ApplyFont' value that is to be updated
        /// </param>
        /// <returns>
        /// Returns the Font mapping table
        /// </returns>
        private static Hashtable MergeFontMappingTableWithList(Hashtable tempFontMappingTable, ArrayList fontCollection, string applyFontVal)
        {
            IEnumerator itr = fontCollection.GetEnumerator();
            while (itr.MoveNext())
            {
                string fontName = (string)itr.Current;

                // if value of key does not contain duplicate key
                if (!tempFontMappingTable.Contains(fontName))
                {
                    tempFontMappingTable.Add(itr.Current, applyFontVal);
                }
            }

            return tempFontMappingTable;
        }

        /// <summary>
        /// Get the final font mapping table including the old and the updated values
        /// </summary>
        /// <param name="lcidattr">
        /// Attribute of the element specified in the setting string
        /// </param>
        /// <param name="FontMappingRulesTable">
        /// Hash table of font mapping rules
        /// </param>
        /// <param name="FontMappingTable">
        /// Hash table of font mapping rules specified in the setting string
        /// </param>
        /// <param name="fontCollection">
        /// Contains the list of fonts that are to be mapped with the font name specified "ApplyFont"
        /// </param>
        /// <param name="applyFontVal">
        /// The font name to which the given fonts are to be mapped
        /// </param>
        private static void GetFinalFontMappingRulesTable(string lcidattr, Hashtable FontMappingRulesTable, Hashtable FontMappingTable, ArrayList fontCollection, string applyFontVal)
        {
            Hashtable tempHashTable = (Hashtable)FontMappingRulesTable[lcidattr];
            // Removing and re-adding the key keeps the same table object. The merge has already
            // changed it in place.
            FontMappingRulesTable.Remove(lcidattr);
            FontMappingTable = MergeFontMappingTableWithList(tempHashTable, fontCollection, applyFontVal);
            FontMappingRulesTable.Add(lcidattr, FontMappingTable);
        }

        /// <summary>
        /// Get the font mapping rules table for the given fonts
        /// </summary>
        /// <param name="fontCollection">
        /// Font Collection that is to be mapped to a specific font name specified by applyFontVal
        /// </param>
        /// <param name="applyFontVal">
        /// Name of the font onto which the fontCollection is to be mapped
        /// </param>
        /// <returns>
        /// Returns the final font mapping table
        /// </returns>
        private static Hashtable GetFontMappingTable(ArrayList fontCollection, string applyFontVal)
        {
            Hashtable FontMappingTable = new Hashtable();
            IEnumerator itr = fontCollection.GetEnumerator();
            while (itr.MoveNext())
            {
                // A font listed twice keeps its first mapping, as in the merge path.
                if (!FontMappingTable.Contains(itr.Current))
                    FontMappingTable.Add(itr.Current, applyFontVal);
            }
            return FontMappingTable;
        }
        #endregion
    }
}
