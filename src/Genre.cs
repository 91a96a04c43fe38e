/*
 * Holds which genres a catalogue entry covers, in a form a property grid can display. Each
 * nullable flag field has a same-named property that only reads it, and ToString supplies the
 * collapsed summary from m_list. Nothing in this class writes the fields beyond their
 * initialisers, and nothing here ties m_supported to the flags or to m_list.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace OsmSoftwareCatalog
{

    /// <summary>
    /// The genres that Transform recognises, kept in Genre.m_supported.
    /// </summary>
    public enum GenreEnum
    {
        Navigator, MapDisplay, Logger, Router, Editor, Renderer, Converter, Analyzer, Game, Library
    }

    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand this object into one row per public
    /// property, and the collapsed row's text comes from ToString.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Genre
    {
        /// <summary>
        /// Summary text for the whole object. It starts null, so ToString returns null until this
        /// is assigned.
        /// </summary>
        public String m_list;

        public readonly HashSet<GenreEnum> m_supported = new HashSet<GenreEnum>();

        /// <summary>
        /// Each flag starts null, a third state apart from true and false, so an unset genre stays
        /// distinguishable from one marked false.
        /// </summary>
        public Nullable<bool> m_isNavigator = null;
        public Nullable<bool> m_isMapDisplay = null;
        public Nullable<bool> m_isLogger = null;
        public Nullable<bool> m_isRouter = null;
        public Nullable<bool> m_isEditor = null;
        public Nullable<bool> m_isRenderer = null;
        public Nullable<bool> m_isConverter = null;
        public Nullable<bool> m_isAnalyzer = null;
        public Nullable<bool> m_isGame = null;
        public Nullable<bool> m_isLibrary = null;


        public Nullable<bool> Navigator
        {
            get { return m_isNavigator; }
            // An assignment through this property is discarded. The field changes only when it is
            // written directly.
            set { ; }
        }

        public Nullable<bool> MapDisplay
        {
            get { return m_isMapDisplay; }
            set { ; }
        }
        public Nullable<bool> Logger
        {
            get { return m_isLogger; }
            set { ; }
        }
        public Nullable<bool> Router
        {
            get { return m_isRouter; }
            set { ; }
        }
        public Nullable<bool> Editor
        {
            get { return m_isEditor; }
            set { ; }
        }
        public Nullable<bool> Renderer
        {
            get { return m_isRenderer; }
            set { ; }
        }
        public Nullable<bool> Converter
        {
            get { return m_isConverter; }
            set { ; }
        }
        public Nullable<bool> Analyzer
        {
            get { return m_isAnalyzer; }
            set { ; }
        }
        public Nullable<bool> Game
        {
            get { return m_isGame; }
            set { ; }
        }

        public Nullable<bool> Library
        {
            get { return m_isLibrary; }
            set { ; }
        }

        public override String ToString()
        {
            return m_list;
        }
    }
}
