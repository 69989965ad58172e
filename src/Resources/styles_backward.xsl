<?xml version="1.0" encoding="utf-8"?>
<!-- Styles: identity, with font names from the model (family and scheme dropped for a renamed
     font that lost its family) and the added cell formats appended to cellXfs. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:s="http://schemas.openxmlformats.org/spreadsheetml/2006/main" exclude-result-prefixes="dm s">
  <xsl:output method="xml" encoding="UTF-8" standalone="yes"/>

  <xsl:template match="/">
    <xsl:value-of select="dm:moveToPart('Style')"/>
    <xsl:apply-templates/>
  </xsl:template>

  <xsl:template match="@* | node()">
    <xsl:copy>
      <xsl:apply-templates select="@* | node()"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="s:fonts/s:font/s:name/@val">
    <xsl:attribute name="val">
      <xsl:value-of select="dm:fontName(count(../../preceding-sibling::s:font), string(.))"/>
    </xsl:attribute>
  </xsl:template>

  <xsl:template match="s:fonts/s:font/s:family | s:fonts/s:font/s:scheme">
    <xsl:if test="dm:keepFontFamily(count(../preceding-sibling::s:font), string(../s:name/@val))">
      <xsl:copy-of select="."/>
    </xsl:if>
  </xsl:template>

  <xsl:template match="s:cellXfs">
    <xsl:copy>
      <xsl:apply-templates select="@*"/>
      <xsl:attribute name="count">
        <xsl:value-of select="dm:cellXfCount(count(s:xf))"/>
      </xsl:attribute>
      <xsl:apply-templates select="node()"/>
      <xsl:value-of select="dm:addedCellXfs(count(s:xf))" disable-output-escaping="yes"/>
    </xsl:copy>
  </xsl:template>
</xsl:stylesheet>
