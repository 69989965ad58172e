<?xml version="1.0" encoding="utf-8"?>
<!-- VML drawing of a sheet: identity, with each OLE object's alternative text (alt) and
     hyperlink (href, title) from the model. The root is current, so the drawing's .rels is left
     as it is. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:v="urn:schemas-microsoft-com:vml" exclude-result-prefixes="dm v">
  <xsl:output method="xml" encoding="UTF-8"/>

  <xsl:template match="/">
    <xsl:value-of select="dm:moveToPart('OLEobject')"/>
    <xsl:apply-templates/>
  </xsl:template>

  <xsl:template match="@* | node()">
    <xsl:copy>
      <xsl:apply-templates select="@* | node()"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="v:shape/@alt">
    <xsl:attribute name="alt">
      <xsl:value-of select="dm:shapeAltText(string(../@id), string(.))"/>
    </xsl:attribute>
  </xsl:template>

  <xsl:template match="v:shape/@href">
    <xsl:attribute name="href">
      <xsl:value-of select="dm:shapeHyperlinkTarget(string(../@id), string(.))"/>
    </xsl:attribute>
  </xsl:template>

  <xsl:template match="v:shape/@title">
    <xsl:attribute name="title">
      <xsl:value-of select="dm:shapeScreenTip(string(../@id), string(.))"/>
    </xsl:attribute>
  </xsl:template>
</xsl:stylesheet>
