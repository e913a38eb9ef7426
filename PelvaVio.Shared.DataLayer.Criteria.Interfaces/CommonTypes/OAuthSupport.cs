/*
 * Holds three integer constants, 0 through 2, naming OAuth support options.
 */
namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    public class OAuthSupport
    {
        public const int None = 0;

        public const int AutonomousDelegation = 1;

        public const int UserPin = 2;
    }
}
