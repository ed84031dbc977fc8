/// <summary>
/// Pairs a tween group number with a tween direction.
/// </summary>
public class TweenInfo
{
	public int				tweenGroup;
	public TweenDirection	direction;
	
	public TweenInfo( int tweenGroup, TweenDirection direction )
	{
		this.tweenGroup = tweenGroup;
		this.direction = direction;
	}
}
