<?xml version="1.0" encoding="utf-8"?>
<!-- Workbook: a sheet summary per sheet (name escaped, hidden state, r:id) and the defined names. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:s="http://schemas.openxmlformats.org/spreadsheetml/2006/main"
    xmlns:r="http://schemas.openxmlformats.org/officeDocument/2006/relationships">
  <xsl:template match="/">
    <xsl:value-of select="dm:createPart('WorkBook', 'CWorkBook')"/>
    <xsl:apply-templates select="s:workbook/s:sheets/s:sheet | s:workbook/s:definedNames/s:definedName"/>
  </xsl:template>

  <xsl:template match="s:sheet">
    <xsl:value-of select="dm:createChild('CWorkSheetSummary')"/>
    <xsl:value-of select="dm:setProperty('SheetName', dm:escape(string(@name)))"/>
    <xsl:value-of select="dm:setProperty('IsHidden', string(@state = 'hidden' or @state = 'veryHidden'))"/>
    <xsl:value-of select="dm:setProperty('RId', string(@r:id))"/>
    <xsl:value-of select="dm:addToList('SheetSummaryList')"/>
  </xsl:template>

  <xsl:template match="s:definedName">
    <xsl:value-of select="dm:createChild('CDefinedName')"/>
    <xsl:value-of select="dm:setProperty('Name', string(@name))"/>
    <xsl:if test="@localSheetId">
      <xsl:value-of select="dm:setProperty('LocalSheetId', string(@localSheetId))"/>
    </xsl:if>
    <xsl:value-of select="dm:setProperty('Content', dm:escape(string(.)))"/>
    <xsl:value-of select="dm:addToList('SheetName')"/>
  </xsl:template>
</xsl:stylesheet>
