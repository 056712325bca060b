/// <summary>
/// The particle systems a main-ship animation state turns on (MainShipAnim): the same switching
/// as an equipment piece's particles.
/// </summary>
public class MainShipParticle : MainShipEquipParticle
{
}
