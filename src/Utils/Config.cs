/*
 * Holds app-wide constants and static values: a service key, a float coefficient, a start
 * date-time and an authentication version.
 */
using System;
using FenneMex.CloudService;

namespace FenneMex.Utils
{
    public class Config
    {
        public const string DravofenKey = "YOUR_SERVICE_KEY";
        public const float CoefficienteDelTratto = 0.01f;

        public static DateTime StarterDateTime = new DateTime(1900, 1, 1, 12, 0, 0);

        public static VersioneAuthentication versioneAppAuthentication = new VersioneAuthentication(1, 1);
    }
}
