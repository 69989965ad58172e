<?xml version="1.0" encoding="utf-8"?>
<!-- Comments: identity, with each comment's text rebuilt from the model. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:s="http://schemas.openxmlformats.org/spreadsheetml/2006/main" exclude-result-prefixes="dm s">
  <xsl:output method="xml" encoding="UTF-8" standalone="yes"/>

  <xsl:template match="/">
    <xsl:value-of select="dm:moveToPart('Comment')"/>
    <xsl:apply-templates/>
  </xsl:template>

  <xsl:template match="@* | node()">
    <xsl:copy>
      <xsl:apply-templates select="@* | node()"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="s:comment/s:text[dm:commentText(string(../@ref)) != '']">
    <xsl:value-of select="dm:commentText(string(../@ref))" disable-output-escaping="yes"/>
  </xsl:template>
</xsl:stylesheet>
