/*
 * Pairs a property id with a float value.
 */
namespace EllaLio.ProjectX.Common
{
	public class PropertyInfo
	{
		public int m_Id;
		public float m_value;
	}
}
