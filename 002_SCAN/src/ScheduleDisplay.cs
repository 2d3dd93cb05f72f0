using System.Collections.Generic;
using SCAN.lib;
using SCAN.lib.db;

namespace SCAN
{
    class ScheduleDisplay
    {
        public string No { get; set; }
        public string Tmt_no { get; set; }
        public string Kjt_no { get; set; }
        public int Qty { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// No is a 1-based running number. Empty input gives an empty list.
        /// </summary>
        public static List<ScheduleDisplay> LoadCollectionData(List<Schedule> schedules)
        {
            List<ScheduleDisplay> scheduleDisplays = new List<ScheduleDisplay>();

            int count = 0;
            foreach (Schedule s in schedules)
            {
                scheduleDisplays.Add(new ScheduleDisplay() { 
                    No = (++count).ToString(), 
                    Tmt_no = s.Tmt_no, 
                    Kjt_no = s.Kjt_no, 
                    Qty = s.Qty, 
                    Status = s.Status 
                });
            }
            return scheduleDisplays;
        }
    }
}
