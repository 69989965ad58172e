<?xml version="1.0" encoding="utf-8"?>
<!-- Drawing: its objects in order (shape, text box or WordArt by kind, group with its members,
     connector, picture, diagram frame) with id, alternative text, hyperlink and text body (not
     the text that a shape links from a cell).
     Diagram data: one node per point with text (ModelId, text body).
     Chart: its summary, the title and each axis title as a label (paragraphs; a run's properties
     laid over its paragraph's default ones). Chart drawing: its objects as in a drawing. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:xdr="http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing"
    xmlns:a="http://schemas.openxmlformats.org/drawingml/2006/main"
    xmlns:r="http://schemas.openxmlformats.org/officeDocument/2006/relationships"
    xmlns:dgm="http://schemas.openxmlformats.org/drawingml/2006/diagram"
    xmlns:c="http://schemas.openxmlformats.org/drawingml/2006/chart"
    xmlns:cdr="http://schemas.openxmlformats.org/drawingml/2006/chartDrawing">
  <xsl:template match="/">
    <xsl:choose>
      <xsl:when test="dgm:dataModel">
        <xsl:value-of select="dm:createPart('DiagramDataCollection', 'CDiagramData')"/>
        <xsl:apply-templates select="dgm:dataModel/dgm:ptLst/dgm:pt[dgm:t//a:t]"/>
      </xsl:when>
      <xsl:when test="c:chartSpace">
        <xsl:value-of select="dm:createPart('ChartObjectCollection', 'CChartObject')"/>
        <xsl:value-of select="dm:moveToContext('ChartSummary')"/>
        <xsl:apply-templates select="c:chartSpace/c:chart/c:title[c:tx/c:rich] | c:chartSpace/c:chart/c:plotArea/*/c:title[c:tx/c:rich]"/>
        <xsl:value-of select="dm:moveToParent()"/>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="dm:createPart('Drawing', 'CDrawing')"/>
        <xsl:apply-templates select="xdr:wsDr/*/* | c:userShapes/*/*"/>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="*"/>

  <xsl:template match="xdr:sp | cdr:sp">
    <xsl:choose>
      <xsl:when test="*/a:bodyPr/@fromWordArt = '1' or */a:bodyPr/a:prstTxWarp">
        <xsl:value-of select="dm:createChild('CWordArt')"/>
      </xsl:when>
      <xsl:when test="*/*/@txBox = '1'">
        <xsl:value-of select="dm:createChild('CTextBox')"/>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="dm:createChild('CShape')"/>
      </xsl:otherwise>
    </xsl:choose>
    <xsl:apply-templates select="*/xdr:cNvPr | */cdr:cNvPr | xdr:txBody[not(../@textlink != '')] | cdr:txBody[not(../@textlink != '')]"/>
    <xsl:value-of select="dm:addToList('ShapeCollection')"/>
  </xsl:template>

  <xsl:template match="xdr:grpSp | xdr:cxnSp | xdr:pic | xdr:graphicFrame[a:graphic/a:graphicData/dgm:relIds | a:graphic/a:graphicData/c:chart]
      | cdr:grpSp | cdr:cxnSp | cdr:pic">
    <xsl:choose>
      <xsl:when test="local-name() = 'grpSp'">
        <xsl:value-of select="dm:createChild('CShapeGroup')"/>
      </xsl:when>
      <xsl:when test="local-name() = 'cxnSp'">
        <xsl:value-of select="dm:createChild('CConnectionShape')"/>
      </xsl:when>
      <xsl:when test="local-name() = 'pic'">
        <xsl:value-of select="dm:createChild('CPicture')"/>
      </xsl:when>
      <xsl:when test="a:graphic/a:graphicData/c:chart">
        <xsl:value-of select="dm:createChild('CChart')"/>
        <xsl:value-of select="dm:setProperty('Rid', string(a:graphic/a:graphicData/c:chart/@r:id))"/>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="dm:createChild('CSmartArt')"/>
        <xsl:value-of select="dm:setProperty('Rdm', string(a:graphic/a:graphicData/dgm:relIds/@r:dm))"/>
      </xsl:otherwise>
    </xsl:choose>
    <xsl:apply-templates select="*/xdr:cNvPr | xdr:sp | xdr:grpSp | xdr:cxnSp | xdr:pic | xdr:graphicFrame
        | */cdr:cNvPr | cdr:sp | cdr:grpSp | cdr:cxnSp | cdr:pic"/>
    <xsl:value-of select="dm:addToList('ShapeCollection')"/>
  </xsl:template>

  <xsl:template match="xdr:cNvPr | cdr:cNvPr">
    <xsl:value-of select="dm:setProperty('Id', string(@id))"/>
    <xsl:if test="@descr">
      <xsl:value-of select="dm:moveToContext('AltText')"/>
      <xsl:value-of select="dm:setProperty('Content', string(@descr))"/>
      <xsl:value-of select="dm:moveToParent()"/>
    </xsl:if>
    <xsl:for-each select="a:hlinkClick[@r:id != '']">
      <xsl:value-of select="dm:moveToContext('Hlink')"/>
      <xsl:value-of select="dm:setProperty('RId', string(@r:id))"/>
      <xsl:if test="@tooltip">
        <xsl:value-of select="dm:setProperty('ScreenTip', dm:escape(string(@tooltip)))"/>
      </xsl:if>
      <xsl:value-of select="dm:moveToParent()"/>
    </xsl:for-each>
  </xsl:template>

  <xsl:template match="dgm:pt">
    <xsl:value-of select="dm:createChild('CSmartArtData')"/>
    <xsl:value-of select="dm:setProperty('ModelId', string(@modelId))"/>
    <xsl:apply-templates select="dgm:t"/>
    <xsl:value-of select="dm:addToList('CSmartArtData')"/>
  </xsl:template>

  <xsl:template match="c:title">
    <xsl:value-of select="dm:createChild('CChartLabel')"/>
    <xsl:value-of select="dm:moveToContext('chartlabelcollection')"/>
    <xsl:apply-templates select="c:tx/c:rich/a:p"/>
    <xsl:value-of select="dm:moveToParent()"/>
    <xsl:value-of select="dm:addToList(dm:chartLabelList(.))"/>
  </xsl:template>

  <xsl:template match="xdr:txBody | cdr:txBody | dgm:t">
    <xsl:value-of select="dm:createChild('CContainerStream')"/>
    <xsl:apply-templates select="a:p"/>
    <xsl:choose>
      <xsl:when test="self::dgm:t">
        <xsl:value-of select="dm:addToList('ContainerStream')"/>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="dm:addToList('ParaCollection')"/>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="a:p">
    <xsl:value-of select="dm:createChild('CParaRun')"/>
    <xsl:value-of select="dm:moveToContext('Property')"/>
    <xsl:value-of select="dm:moveToContext('ParaFormatting')"/>
    <xsl:value-of select="dm:setParaFormatting(a:pPr)"/>
    <xsl:value-of select="dm:moveToParent()"/>
    <xsl:apply-templates select="a:r | a:br"/>
    <xsl:value-of select="dm:moveToParent()"/>
    <xsl:value-of select="dm:addToList('ParaRuns')"/>
  </xsl:template>

  <xsl:template match="a:r">
    <xsl:value-of select="dm:createChild('CCharRun')"/>
    <xsl:value-of select="dm:moveToContext('CharProperty')"/>
    <xsl:value-of select="dm:setProperty('Content', string(a:t))"/>
    <xsl:choose>
      <xsl:when test="ancestor::c:rich">
        <xsl:value-of select="dm:setChartRunFormatting('CharFormatting', ../a:pPr/a:defRPr, a:rPr)"/>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="dm:setShapeFormatting('CharFormatting', a:rPr)"/>
      </xsl:otherwise>
    </xsl:choose>
    <xsl:value-of select="dm:moveToParent()"/>
    <xsl:value-of select="dm:addToList('RunCollection')"/>
  </xsl:template>

  <xsl:template match="a:br">
    <xsl:value-of select="dm:createChild('CParaFormatting')"/>
    <xsl:value-of select="dm:setProperty('ParaType', 'a:br')"/>
    <xsl:value-of select="dm:addToList('RunCollection')"/>
  </xsl:template>
</xsl:stylesheet>
