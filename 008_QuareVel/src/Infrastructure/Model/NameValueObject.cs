/*
 * Pairs a name with a value; ToString shows only the name, so Name must be set before it is
 * called.
 */
namespace QuareVel.Infrastructure.Model
{
	public class NameValueObject<TName, TValue>
	{
		public TName Name { get; set; }

		public TValue Value { get; set; }

		public NameValueObject() { }

		public NameValueObject(TName name, TValue value) {
			Name = name;
			Value = value;
		}

		public override string ToString() {
			return Name.ToString();
		}
	}
}
