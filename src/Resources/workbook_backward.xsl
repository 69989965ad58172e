<?xml version="1.0" encoding="utf-8"?>
<!-- Workbook: identity, with sheet names and defined-name texts from the model. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:s="http://schemas.openxmlformats.org/spreadsheetml/2006/main"
    xmlns:r="http://schemas.openxmlformats.org/officeDocument/2006/relationships" exclude-result-prefixes="dm s r">
  <xsl:output method="xml" encoding="UTF-8" standalone="yes"/>

  <xsl:template match="/">
    <xsl:value-of select="dm:moveToPart('WorkBook')"/>
    <xsl:apply-templates/>
  </xsl:template>

  <xsl:template match="@* | node()">
    <xsl:copy>
      <xsl:apply-templates select="@* | node()"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="s:sheets/s:sheet/@name">
    <xsl:attribute name="name">
      <xsl:value-of select="dm:sheetName(string(../@r:id), string(.))"/>
    </xsl:attribute>
  </xsl:template>

  <xsl:template match="s:definedName/text()">
    <xsl:value-of select="dm:definedNameText(string(../@name), string(../@localSheetId), string(.))" disable-output-escaping="yes"/>
  </xsl:template>
</xsl:stylesheet>
