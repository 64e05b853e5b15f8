using System;
using System.Xml.Serialization;

namespace ImageTool
{
    /// <summary>
    /// Image information
    /// </summary>
    [Serializable]
    public class RtImageInfo
    {
        /// <summary>
        /// Public get/set and the parameterless constructor are what XML serialization needs.
        /// </summary>
        public string ImagePath { get; set; } //Image path

        public bool Enabled { get; set; } //Image select state

        /// <summary>
        /// Constructor with no parameter
        /// </summary>
        public RtImageInfo()
        {
            ImagePath = "";
            Enabled = false;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="info">RtImageInfo object used to copy</param>
        public RtImageInfo(RtImageInfo info)
        {
            // An empty path is stored as null. A null info throws NullReferenceException.
            ImagePath = string.IsNullOrEmpty(info.ImagePath) ? null : string.Copy(info.ImagePath);
            Enabled = info.Enabled;
        }

        /// <summary>
        /// Constructor by image path and select status
        /// </summary>
        /// <param name="imagePath">Image path</param>
        /// <param name="enabled">Image select status</param>
        public RtImageInfo(String imagePath, bool enabled)
        {
            ImagePath = string.IsNullOrEmpty(imagePath) ? null : string.Copy(imagePath);
            Enabled = enabled;
        }

        /// <summary>
        /// Equals operator
        /// </summary>
        /// <param name="obj">Object of RtImageInfo to be compared</param>
        /// <returns>True for the same reference or same values</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The types must match exactly, so a derived instance never equals a base one.
            if (!obj.GetType().Equals(GetType()))
            {
                return false;
            }

            RtImageInfo other = obj as RtImageInfo;
            // string.Equals treats two null paths as equal.
            if (!string.Equals(other.ImagePath, this.ImagePath) || other.Enabled != this.Enabled)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns>Hash value</returns>
        public override int GetHashCode()
        {
            // Built only from the fields Equals compares, so equal objects hash alike.
            return (ImagePath == null ? 0 : ImagePath.GetHashCode()) + Enabled.GetHashCode();
        }
    }
}
