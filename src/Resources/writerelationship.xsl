<?xml version="1.0" encoding="utf-8"?>
<!-- A part's .rels rewritten from the current object's RelationsTable. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager" exclude-result-prefixes="dm">
  <xsl:output method="xml" encoding="UTF-8" standalone="yes"/>

  <xsl:template match="/*">
    <xsl:copy>
      <xsl:copy-of select="@*"/>
      <xsl:value-of select="dm:relationsXml()" disable-output-escaping="yes"/>
    </xsl:copy>
  </xsl:template>
</xsl:stylesheet>
