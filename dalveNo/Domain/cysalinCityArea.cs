/*
 * Two serializable classes carry the same six properties for an area within a city, one a domain
 * entity and one a DTO, with no code here converting between them.
 */
using System;

namespace dalveNo.Domain
{
    [Serializable]
    public class cysalinCityArea
    {
        public String cysalinCityID { get; set; }
        public string cysalinCityAreaNo { get; set; }
        public string cysalinCityAreaName { get; set; }
        /// <summary>
        /// Nullable, so an area may have no creation date.
        /// </summary>
        public Nullable<DateTime> CreateDate { get; set; }
        /// <summary>
        /// Plain string; nothing here links its value to StopDate.
        /// </summary>
        public string StopFlag { get; set; }
        public Nullable<DateTime> StopDate { get; set; }
    }

    namespace DTOs
    {
        [Serializable]
        public class cysalinCityAreaDTO
        {
            public String cysalinCityID { get; set; }
            public string cysalinCityAreaNo { get; set; }
            public string cysalinCityAreaName { get; set; }
            public Nullable<DateTime> CreateDate { get; set; }
            public string StopFlag { get; set; }
            public Nullable<DateTime> StopDate { get; set; }
        }
    }
}
