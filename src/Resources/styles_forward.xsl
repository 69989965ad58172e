<?xml version="1.0" encoding="utf-8"?>
<!-- Styles: a character format per font and a cell format (wrap text, xf kept) per cellXfs/xf. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:s="http://schemas.openxmlformats.org/spreadsheetml/2006/main">
  <xsl:template match="/">
    <xsl:value-of select="dm:createPart('Style', 'CStyle')"/>
    <xsl:value-of select="dm:moveToContext('StyleCollection')"/>
    <xsl:apply-templates select="s:styleSheet/s:fonts/s:font | s:styleSheet/s:cellXfs/s:xf"/>
    <xsl:value-of select="dm:moveToParent()"/>
  </xsl:template>

  <xsl:template match="s:font">
    <xsl:value-of select="dm:createChild('CStyleFormat')"/>
    <xsl:value-of select="dm:setFormatting('CharFormat', .)"/>
    <xsl:value-of select="dm:addToList('StyleFormat')"/>
  </xsl:template>

  <xsl:template match="s:xf">
    <xsl:value-of select="dm:createChild('CCellEffects')"/>
    <xsl:if test="s:alignment/@wrapText">
      <xsl:value-of select="dm:setProperty('WrapText', string(s:alignment/@wrapText))"/>
    </xsl:if>
    <xsl:value-of select="dm:setOuterXml('XfXml', .)"/>
    <xsl:value-of select="dm:addToList('CellEffects')"/>
  </xsl:template>
</xsl:stylesheet>
