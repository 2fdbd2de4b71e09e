/*
 * Event arguments holding one SchoolInfo, set once in the constructor and read-only afterwards.
 */
using FenneMex.Models;
using System;

namespace FenneMex.Interfaces
{
    /// <summary>
    /// Carries the driving school information.
    /// </summary>
    public class DriverSchoolInformationValueEventArgs : EventArgs
    {
        public SchoolInfo _schoolInfo { get; }

        public DriverSchoolInformationValueEventArgs(SchoolInfo schoolInfo)
        {
            _schoolInfo = schoolInfo;
        }
    }
}
