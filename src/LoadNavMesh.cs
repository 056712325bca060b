/// <summary>
/// The hero stage's navigation-mesh loader. NewHeroShow only declares a field of it and never uses
/// it, so it holds nothing.
/// </summary>
public class LoadNavMesh
{
}
