<?xml version="1.0" encoding="utf-8"?>
<!-- Worksheet or macro sheet: identity, with each shared-string cell's string index and style,
     the hyperlinks, the header and footer strings and each OLE object's alternative text from the
     model. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:s="http://schemas.openxmlformats.org/spreadsheetml/2006/main" exclude-result-prefixes="dm s">
  <xsl:output method="xml" encoding="UTF-8" standalone="yes"/>

  <xsl:template match="/">
    <xsl:choose>
      <xsl:when test="local-name(*) = 'macrosheet'">
        <xsl:value-of select="dm:moveToPart('MacroSheetCollection')"/>
      </xsl:when>
      <xsl:when test="local-name(*) = 'chartsheet'">
        <xsl:value-of select="dm:moveToPart('ChartSheetCollection')"/>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="dm:moveToPart('WorkSheetCollection')"/>
      </xsl:otherwise>
    </xsl:choose>
    <xsl:apply-templates/>
  </xsl:template>

  <xsl:template match="@* | node()">
    <xsl:copy>
      <xsl:apply-templates select="@* | node()"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="s:c[@t = 's']/@s">
    <xsl:attribute name="s">
      <xsl:value-of select="dm:cellStyle(string(../@r), string(.))"/>
    </xsl:attribute>
  </xsl:template>

  <xsl:template match="s:c[@t = 's'][not(@s)]">
    <xsl:copy>
      <xsl:apply-templates select="@*"/>
      <xsl:if test="dm:cellStyle(string(@r), '') != ''">
        <xsl:attribute name="s">
          <xsl:value-of select="dm:cellStyle(string(@r), '')"/>
        </xsl:attribute>
      </xsl:if>
      <xsl:apply-templates select="node()"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="s:worksheet/s:hyperlinks">
    <xsl:copy>
      <xsl:copy-of select="@*"/>
      <xsl:value-of select="dm:hyperlinksXml()" disable-output-escaping="yes"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="s:headerFooter/*/text()">
    <xsl:value-of select="dm:headerFooterText(local-name(..), string(.))"/>
  </xsl:template>

  <xsl:template match="s:c[@t = 's']/s:v/text()">
    <xsl:value-of select="dm:cellString(string(../../@r), string(.))"/>
  </xsl:template>

  <xsl:template match="s:oleObject/s:objectPr/@altText">
    <xsl:attribute name="altText">
      <xsl:value-of select="dm:shapeAltText(string(../../@shapeId), string(.))"/>
    </xsl:attribute>
  </xsl:template>
</xsl:stylesheet>
