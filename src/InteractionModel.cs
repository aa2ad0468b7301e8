/*
 * Unity component that stores three identifier strings for an interaction and formats them for
 * logging.
 */
using UnityEngine;
using SoshiLibs.Generic;

/// <summary>
/// An interaction module class.
/// </summary>
public class InteractionModel : MonoBehaviour {
    public string id = string.Empty;
    public string target = string.Empty;
    public string source = string.Empty;

	/// <summary>
	/// Arguments arrive in id, source, target order, which differs from the field order; all three
	/// fields are overwritten.
	/// </summary>
	public void setModel(string id, string source, string target) {
		this.id = id;
		this.target = target;
		this.source = source;
	}

	public override string ToString ()
	{
		return string.Format ("id: {0} source: {1} target: {2}", this.id, this.source, this.target);
	}
}
