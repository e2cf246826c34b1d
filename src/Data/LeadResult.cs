/*
 * Collects leads; Datas starts null, so assign it before calling AddData.
 */
using System.Collections.Generic;

namespace Obsalin.Autoscout24Es.Data
{
    public class LeadResult
    {
        public List<Lead> Datas { get; set; }

        public void AddData(Lead data)
        {
            Datas.Add(data);
        }
    }
}
