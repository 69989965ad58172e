<?xml version="1.0" encoding="utf-8"?>
<!-- Comments: the authors, then per comment its cell, author and runs. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:dm="urn:DataManager"
    xmlns:s="http://schemas.openxmlformats.org/spreadsheetml/2006/main">
  <xsl:template match="/">
    <xsl:value-of select="dm:createPart('Comment', 'CComments')"/>
    <xsl:apply-templates select="s:comments/s:authors/s:author | s:comments/s:commentList/s:comment"/>
  </xsl:template>

  <xsl:template match="s:author">
    <xsl:value-of select="dm:createChild('CAuthor')"/>
    <xsl:value-of select="dm:setProperty('Name', string(.))"/>
    <xsl:value-of select="dm:addToList('AuthorCollection')"/>
  </xsl:template>

  <xsl:template match="s:comment">
    <xsl:value-of select="dm:createChild('CCommentCollection')"/>
    <xsl:value-of select="dm:setProperty('CellId', string(@ref))"/>
    <xsl:value-of select="dm:setAuthor(string(@authorId))"/>
    <xsl:value-of select="dm:moveToContext('ContentStream')"/>
    <xsl:apply-templates select="s:text/s:t | s:text/s:r"/>
    <xsl:value-of select="dm:moveToParent()"/>
    <xsl:value-of select="dm:addToList('CommentCollection')"/>
  </xsl:template>

  <xsl:template match="s:t | s:r">
    <xsl:value-of select="dm:createChild('CCharRun')"/>
    <xsl:value-of select="dm:moveToContext('CharProperty')"/>
    <xsl:value-of select="dm:setProperty('Content', string(self::s:t | s:t))"/>
    <xsl:value-of select="dm:setFormatting('CharFormatting', s:rPr)"/>
    <xsl:value-of select="dm:moveToParent()"/>
    <xsl:value-of select="dm:addToList('CharRuns')"/>
  </xsl:template>
</xsl:stylesheet>
