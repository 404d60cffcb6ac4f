using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The start parameters of the solar system task (whether it was opened by hand, how the ship
    /// entered), stored by key.
    /// </summary>
    public class SolarSystemIntent : UIIntentCustom
    {
        public SolarSystemIntent() : base("SolarSystemTask")
        {
        }
    }
}
