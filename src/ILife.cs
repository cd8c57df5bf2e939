/// <summary>
/// Anything a splash can hurt: units and breakable props.
/// </summary>
public interface ILife
{
	void applySplashDamage(OS_Bullet b);
}
