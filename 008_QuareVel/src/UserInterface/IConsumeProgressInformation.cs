namespace QuareVel.UserInterface
{
    /// <summary>
    /// Defines an element consuming progress information.
    /// </summary>
    public interface IConsumeProgressInformation
    {
        /// <summary>
        /// Subscribes to the progressing event of the specified provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        void SubscribeProgressInformation(IProvideProgressInformation provider);

        /// <summary>
        /// Unsubscribes from the progressing event of the specified provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        void UnsubscribeProgressInformation(IProvideProgressInformation provider);
    }
}
