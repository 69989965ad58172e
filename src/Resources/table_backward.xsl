<?xml version="1.0" encoding="utf-8"?>
<!-- Table: identity, with each column's name from the model's column of the same id. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:s="http://schemas.openxmlformats.org/spreadsheetml/2006/main" exclude-result-prefixes="dm s">
  <xsl:output method="xml" encoding="UTF-8" standalone="yes"/>

  <xsl:template match="/">
    <xsl:value-of select="dm:moveToPart('TableCollection')"/>
    <xsl:apply-templates/>
  </xsl:template>

  <xsl:template match="@* | node()">
    <xsl:copy>
      <xsl:apply-templates select="@* | node()"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="s:tableColumn/@name">
    <xsl:attribute name="name">
      <xsl:value-of select="dm:tableColumnName(string(../@id), string(.))"/>
    </xsl:attribute>
  </xsl:template>
</xsl:stylesheet>
