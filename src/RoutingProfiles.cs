/*
 * Holds which routing profiles a catalogue entry supports, shown in a property grid the same way
 * as Genre and Platform. m_list gives the collapsed text, and each flag field feeds a property
 * that only reads it.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace OsmSoftwareCatalog
{

    /// <summary>
    /// The routing profiles that Transform recognises, kept in RoutingProfiles.m_supported.
    /// </summary>
    public enum RoutingProfilesEnum
    {
        Car, Bike, Foot, Wheelchair, Lorry
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RoutingProfiles
    {
        public String m_list;

        public readonly HashSet<RoutingProfilesEnum> m_supported = new HashSet<RoutingProfilesEnum>();

        /// <summary>
        /// Unlike the Genre and Platform flags, these are plain Boolean fields that start false.
        /// There is no unset state, so a profile nobody recorded reads the same as one known to be
        /// unsupported.
        /// </summary>
        public Boolean m_isCarSupported = false;
        public Boolean m_isBikeSupported = false;
        public Boolean m_isFootSupported = false;
        public Boolean m_isWheelchairSupported = false;
        public Boolean m_isLorrySupported = false;


        [DisplayName("Car")]
        public Nullable<bool> IsCarSupported
        {
            // The bool converts implicitly to Nullable<bool>, so this property never returns null
            // even though its type allows it. The empty setter discards any assignment.
            get { return m_isCarSupported; }
            set { ; }
        }
        [DisplayName("Bike")]
        public Nullable<bool> IsBikeSupported
        {
            get { return m_isBikeSupported; }
            set { ; }
        }
        [DisplayName("Foot")]
        public Nullable<bool> IsFootSupported
        {
            get { return m_isFootSupported; }
            set { ; }
        }
        [DisplayName("Wheelchair")]
        public Nullable<bool> IsWheelchairSupported
        {
            get { return m_isWheelchairSupported; }
            set { ; }
        }
        [DisplayName("Lorry")]
        public Nullable<bool> IsLorrySupported
        {
            get { return m_isLorrySupported; }
            set { ; }
        }


        public override String ToString()
        {
            return m_list;
        }
    }
}
