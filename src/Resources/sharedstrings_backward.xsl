<?xml version="1.0" encoding="utf-8"?>
<!-- Shared strings: the si elements rebuilt from the model's string objects, with the phonetic
     runs of an unchanged text. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:s="http://schemas.openxmlformats.org/spreadsheetml/2006/main" exclude-result-prefixes="dm s">
  <xsl:output method="xml" encoding="UTF-8" standalone="yes"/>

  <xsl:template match="/">
    <xsl:value-of select="dm:moveToPart('ShareString')"/>
    <xsl:apply-templates select="s:sst"/>
  </xsl:template>

  <xsl:template match="s:sst">
    <xsl:copy>
      <xsl:copy-of select="@*[local-name() != 'count' and local-name() != 'uniqueCount']"/>
      <xsl:attribute name="count">
        <xsl:value-of select="dm:listCount('StringobjectCollection')"/>
      </xsl:attribute>
      <xsl:attribute name="uniqueCount">
        <xsl:value-of select="dm:listCount('StringobjectCollection')"/>
      </xsl:attribute>
      <xsl:value-of select="dm:sharedStringsXml(s:si)" disable-output-escaping="yes"/>
      <xsl:copy-of select="s:extLst"/>
    </xsl:copy>
  </xsl:template>
</xsl:stylesheet>
