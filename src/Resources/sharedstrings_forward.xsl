<?xml version="1.0" encoding="utf-8"?>
<!-- Shared strings: per si a string object whose runs hold the text and the rPr formatting. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:s="http://schemas.openxmlformats.org/spreadsheetml/2006/main">
  <xsl:template match="/">
    <xsl:value-of select="dm:createPart('ShareString', 'CShareString')"/>
    <xsl:apply-templates select="s:sst/s:si"/>
  </xsl:template>

  <xsl:template match="s:si">
    <xsl:value-of select="dm:createChild('CSharedStringobject')"/>
    <xsl:value-of select="dm:moveToContext('ContentStreamCollection')"/>
    <xsl:apply-templates select="s:t | s:r"/>
    <xsl:value-of select="dm:moveToParent()"/>
    <xsl:value-of select="dm:addToList('StringobjectCollection')"/>
  </xsl:template>

  <xsl:template match="s:si/s:t | s:r">
    <xsl:value-of select="dm:createChild('CCharRun')"/>
    <xsl:value-of select="dm:moveToContext('CharProperty')"/>
    <xsl:value-of select="dm:setProperty('Content', string(self::s:t | s:t))"/>
    <xsl:value-of select="dm:setFormatting('CharFormatting', s:rPr)"/>
    <xsl:value-of select="dm:moveToParent()"/>
    <xsl:value-of select="dm:addToList('CharRuns')"/>
  </xsl:template>
</xsl:stylesheet>
