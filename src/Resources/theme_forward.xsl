<?xml version="1.0" encoding="utf-8"?>
<!-- Theme: the colour scheme's colours (dk1, lt1, ...) in document order. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:a="http://schemas.openxmlformats.org/drawingml/2006/main">
  <xsl:template match="/">
    <xsl:value-of select="dm:createPart('Theme', 'CThemes')"/>
    <xsl:value-of select="dm:moveToContext('ThemesCollection')"/>
    <xsl:apply-templates select="a:theme/a:themeElements/a:clrScheme/*"/>
    <xsl:value-of select="dm:moveToParent()"/>
  </xsl:template>

  <xsl:template match="a:clrScheme/*">
    <xsl:value-of select="dm:createChild('CColor')"/>
    <xsl:value-of select="dm:setProperty('Name', local-name())"/>
    <xsl:value-of select="dm:setProperty('RGBValue', string(a:srgbClr/@val | a:sysClr/@val))"/>
    <xsl:value-of select="dm:addToList('ColorCollection')"/>
  </xsl:template>
</xsl:stylesheet>
