/*
 * A serializable class in the Core namespace with no fields.
 */
using System;

namespace Core
{
	[Serializable]
	public class BodiesMP
	{
	}
}
