using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ImageTool
{
    /// <summary>
    /// A list that copies its elements deeply when copied.
    /// </summary>
    [Serializable]
    public class RtImageInfoList : List<RtImageInfo>
    {
        /// <summary>
        /// Constructor with no parameter
        /// </summary>
        public RtImageInfoList() { }

        /// <summary>
        /// Constructor by Copy constructor
        /// </summary>
        /// <param name="list">RtImageInfoList object to be copied</param>
        public RtImageInfoList(RtImageInfoList list)
        {
            this.Clear();
            // Calls the RtImageInfoList overload, so every element is copied rather than shared. A
            // null source gives an empty list.
            this.AddRange(list);
        }

        /// <summary>
        /// Copy all RtImageInfo object to this list
        /// </summary>
        /// <param name="list">Source RtImageInfoList object</param>
        public void AddRange(RtImageInfoList list)
        {
            // A null or empty source leaves this list unchanged.
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    Add(new RtImageInfo(list[i]));
                }
            }
        }

        /// <summary>
        /// Equals operator
        /// </summary>
        /// <param name="obj">RtImageInfoList object to be compared</param>
        /// <returns>True for same reference or same values</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            RtImageInfoList other = obj as RtImageInfoList;
            // Comparison depends on order: the same items in a different order are not equal.
            if (other.Count != this.Count)
            {
                return false;
            }

            for (int i = 0; i < Count; i++)
            {
                if (!this[i].Equals(other[i]))
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// GetHashCode
        /// </summary>
        /// <returns>Hash value</returns>
        public override int GetHashCode()
        {
            // Equal lists always have equal counts, so this agrees with Equals, though lists of
            // the same length collide.
            return Count;
        }
    }
}
