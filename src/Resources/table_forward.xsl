<?xml version="1.0" encoding="utf-8"?>
<!-- Table: auto-filter range and columns; the header cells are then pointed at their columns. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:s="http://schemas.openxmlformats.org/spreadsheetml/2006/main">
  <xsl:template match="/">
    <xsl:value-of select="dm:createPart('TableCollection', 'CTable')"/>
    <xsl:if test="s:table/s:autoFilter/@ref">
      <xsl:value-of select="dm:setProperty('AutoFilterRef', string(s:table/s:autoFilter/@ref))"/>
    </xsl:if>
    <xsl:apply-templates select="s:table/s:tableColumns/s:tableColumn"/>
    <xsl:value-of select="dm:linkTableHeader(string(s:table/@ref), string(s:table/@headerRowCount))"/>
  </xsl:template>

  <xsl:template match="s:tableColumn">
    <xsl:value-of select="dm:moveToContext('CTableColumn')"/>
    <xsl:value-of select="dm:setProperty('Id', string(@id))"/>
    <xsl:value-of select="dm:setProperty('Name', string(@name))"/>
    <xsl:value-of select="dm:addToTable('TABLE_COLUMN_COLLECTION', string(@name))"/>
    <xsl:value-of select="dm:setProperty('ColumnId', string(@id))"/>
  </xsl:template>
</xsl:stylesheet>
