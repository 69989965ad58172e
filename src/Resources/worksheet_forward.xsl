<?xml version="1.0" encoding="utf-8"?>
<!-- Worksheet or macro sheet: rows with their shared-string cells (reference, string index,
     style, hidden by row or column), hyperlinks, headers and footers,
     and its OLE objects with their alternative text. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:s="http://schemas.openxmlformats.org/spreadsheetml/2006/main"
    xmlns:r="http://schemas.openxmlformats.org/officeDocument/2006/relationships"
    xmlns:mc="http://schemas.openxmlformats.org/markup-compatibility/2006">
  <xsl:template match="/">
    <xsl:choose>
      <xsl:when test="local-name(*) = 'macrosheet'">
        <xsl:value-of select="dm:createPart('MacroSheetCollection', 'CMacroSheet')"/>
      </xsl:when>
      <xsl:when test="local-name(*) = 'chartsheet'">
        <xsl:value-of select="dm:createPart('ChartSheetCollection', 'CChartSheet')"/>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="dm:createPart('WorkSheetCollection', 'CWorkSheet')"/>
      </xsl:otherwise>
    </xsl:choose>
    <xsl:apply-templates select="*/s:cols/s:col[@hidden = '1' or @hidden = 'true']"/>
    <xsl:apply-templates select="*/s:sheetData/s:row[s:c[@t = 's']]"/>
    <xsl:apply-templates select="*/s:hyperlinks/s:hyperlink"/>
    <xsl:apply-templates select="*/s:headerFooter/*[. != '']"/>
    <xsl:apply-templates select="*/s:oleObjects/s:oleObject | */s:oleObjects/mc:AlternateContent/mc:Choice/s:oleObject"/>
  </xsl:template>

  <xsl:template match="s:hyperlink">
    <xsl:value-of select="dm:addHyperlink(string(@ref), string(@r:id), string(@location), string(@display), string(@tooltip))"/>
  </xsl:template>

  <xsl:template match="s:headerFooter/*">
    <xsl:value-of select="dm:addHeaderFooter(local-name(), string(.))"/>
  </xsl:template>

  <xsl:template match="s:oleObject">
    <xsl:value-of select="dm:createChild('COLEObjectSummary')"/>
    <xsl:if test="s:objectPr/@altText">
      <xsl:value-of select="dm:moveToContext('AltText')"/>
      <xsl:value-of select="dm:setProperty('Content', string(s:objectPr/@altText))"/>
      <xsl:value-of select="dm:moveToParent()"/>
    </xsl:if>
    <xsl:value-of select="dm:addOleObject(string(@shapeId))"/>
  </xsl:template>

  <xsl:template match="s:col">
    <xsl:value-of select="dm:hideColumns(string(@min), string(@max))"/>
  </xsl:template>

  <xsl:template match="s:row">
    <xsl:value-of select="dm:createChild('CRow')"/>
    <xsl:value-of select="dm:setProperty('IsHidden', string(@hidden = '1' or @hidden = 'true'))"/>
    <xsl:apply-templates select="s:c[@t = 's']"/>
    <xsl:value-of select="dm:addToList('RowCollection')"/>
  </xsl:template>

  <xsl:template match="s:c">
    <xsl:value-of select="dm:createChild('CCell')"/>
    <xsl:value-of select="dm:setProperty('CellId', string(@r))"/>
    <xsl:value-of select="dm:setProperty('StringId', string(s:v))"/>
    <xsl:value-of select="dm:setProperty('StyleId', string(@s))"/>
    <xsl:value-of select="dm:setProperty('IsHidden', string(dm:isColumnHidden(string(@r))))"/>
    <xsl:value-of select="dm:addToList('CellCollection')"/>
  </xsl:template>
</xsl:stylesheet>
