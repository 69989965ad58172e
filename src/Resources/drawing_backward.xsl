<?xml version="1.0" encoding="utf-8"?>
<!-- Drawing or diagram data: identity, with each object's alternative text, hyperlink (r:id,
     tooltip) and text body paragraphs, each diagram node's paragraphs and each chart label's
     paragraphs, from the model. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:xdr="http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing"
    xmlns:a="http://schemas.openxmlformats.org/drawingml/2006/main"
    xmlns:r="http://schemas.openxmlformats.org/officeDocument/2006/relationships"
    xmlns:dgm="http://schemas.openxmlformats.org/drawingml/2006/diagram"
    xmlns:c="http://schemas.openxmlformats.org/drawingml/2006/chart"
    xmlns:cdr="http://schemas.openxmlformats.org/drawingml/2006/chartDrawing" exclude-result-prefixes="dm xdr a r dgm c cdr">
  <xsl:output method="xml" encoding="UTF-8" standalone="yes"/>

  <xsl:template match="/">
    <xsl:choose>
      <xsl:when test="dgm:dataModel">
        <xsl:value-of select="dm:moveToPart('DiagramDataCollection')"/>
      </xsl:when>
      <xsl:when test="c:chartSpace">
        <xsl:value-of select="dm:moveToPart('ChartObjectCollection')"/>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="dm:moveToPart('Drawing')"/>
      </xsl:otherwise>
    </xsl:choose>
    <xsl:apply-templates/>
  </xsl:template>

  <xsl:template match="@* | node()">
    <xsl:copy>
      <xsl:apply-templates select="@* | node()"/>
    </xsl:copy>
  </xsl:template>

  <xsl:template match="xdr:cNvPr/@descr | cdr:cNvPr/@descr">
    <xsl:attribute name="descr">
      <xsl:value-of select="dm:shapeAltText(string(../@id), string(.))"/>
    </xsl:attribute>
  </xsl:template>

  <xsl:template match="xdr:cNvPr/a:hlinkClick/@r:id | cdr:cNvPr/a:hlinkClick/@r:id">
    <xsl:attribute name="r:id">
      <xsl:value-of select="dm:shapeHyperlinkId(string(../../@id), string(.))"/>
    </xsl:attribute>
  </xsl:template>

  <xsl:template match="xdr:cNvPr/a:hlinkClick/@tooltip | cdr:cNvPr/a:hlinkClick/@tooltip">
    <xsl:attribute name="tooltip">
      <xsl:value-of select="dm:shapeScreenTip(string(../../@id), string(.))"/>
    </xsl:attribute>
  </xsl:template>

  <xsl:template match="xdr:sp/xdr:txBody | cdr:sp/cdr:txBody | dgm:pt/dgm:t | c:title/c:tx/c:rich">
    <xsl:variable name="text">
      <xsl:choose>
        <xsl:when test="self::c:rich">
          <xsl:value-of select="dm:chartLabelText(dm:chartLabelList(../..))"/>
        </xsl:when>
        <xsl:otherwise>
          <xsl:value-of select="dm:shapeText(string(../xdr:nvSpPr/xdr:cNvPr/@id | ../cdr:nvSpPr/cdr:cNvPr/@id | ../@modelId))"/>
        </xsl:otherwise>
      </xsl:choose>
    </xsl:variable>
    <xsl:copy>
      <xsl:apply-templates select="@*"/>
      <xsl:choose>
        <xsl:when test="$text != ''">
          <xsl:apply-templates select="a:bodyPr | a:lstStyle"/>
          <xsl:value-of select="$text" disable-output-escaping="yes"/>
        </xsl:when>
        <xsl:otherwise>
          <xsl:apply-templates select="node()"/>
        </xsl:otherwise>
      </xsl:choose>
    </xsl:copy>
  </xsl:template>
</xsl:stylesheet>
