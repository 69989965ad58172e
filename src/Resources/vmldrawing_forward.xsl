<?xml version="1.0" encoding="utf-8"?>
<!-- VML drawing of a sheet: the alternative text (alt) and hyperlink (href, title) of each OLE
     object's shape. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:v="urn:schemas-microsoft-com:vml">
  <xsl:template match="/">
    <xsl:for-each select="//v:shape[@href or @alt]">
      <xsl:value-of select="dm:setOleShape(string(@id), string(@alt), string(@href), string(@title))"/>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
