namespace iCurrency_Desktop.Communications
{
    enum CommunicationsStatus
    {
        Ready,
        Busy,
        Error
    }
}
