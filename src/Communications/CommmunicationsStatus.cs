namespace iCurrency_Desktop.Communications
{
    enum CommmunicationsStatus
    {
        Ready,
        Busy,
        Error
    }
}
