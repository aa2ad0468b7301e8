/// <summary>
/// Wraps one string; Equals compares it, ignoring case, only against plain strings, so new
/// ObjectTarget("Cat").Equals("cAT") is true.
/// </summary>
public class ObjectTarget : BaseTarget
{
	public string value = string.Empty;

	public ObjectTarget( string value )
	{
		this.value = value;
	}

	public override bool Equals( object obj )
	{
		if ( obj == null ) return false;
		return string.Compare( obj as string, value, true ) == 0;
	}

	public override int GetHashCode()
	{
		return value.GetHashCode();
	}

	public override string ToString()
	{
		return string.Format( "ObjectTarget(target:{0})", value );
	}
}
