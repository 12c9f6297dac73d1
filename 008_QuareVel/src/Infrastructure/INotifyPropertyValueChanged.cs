/*
 * Delegate and interface for raising PropertyValueChanged events with
 * PropertyValueChangedEventArgs.
 */
namespace QuareVel.Infrastructure
{
    public delegate void PropertyValueChangedEventHandler(object s, PropertyValueChangedEventArgs e);

    public interface INotifyPropertyValueChanged
    {
        event PropertyValueChangedEventHandler PropertyValueChanged;
    }
}
