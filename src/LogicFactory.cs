/// <summary>
/// Returns new game logic for a LogicType id: both object types share ObjectLogic, TAP gets
/// TapLogic, others null.
/// </summary>
public class LogicFactory
{
	public static BaseGameLogic Get( int type ) 
	{
		switch( ( LogicType ) type )
		{
			case LogicType.OBJECT: 				return new ObjectLogic();
			case LogicType.MULTI_OBJECT: 		return new ObjectLogic();
			case LogicType.TAP: 				return new TapLogic();
			default: 							return null;
		}
	}
}
