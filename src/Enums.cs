namespace AtherisCustomerFWU
{
    /// <summary>
    /// The wizard's pages, in the order of appContextDevice's page list, which is indexed by
    /// these values.
    /// </summary>
    public enum PageIndex
    {
        WelcomePage,
        DongleUpdate,
        ConectAtherisMS,
        AddDfuMS,
        MouseUpdate,
        FormSummary,
        ConectDFUMS,
    }

    /// <summary>
    /// Where the mouse update stands: selecting or sending the init packet, then the firmware
    /// image.
    /// </summary>
    public enum eState
    {
        STATE_NULL,
        STATE_SEL_INITPKT,
        STATE_UPDATE_INITPKT,
        STATE_SEL_FWDATA,
        STATE_UPDATE_FWDATA,
    }

    /// <summary>
    /// The request last sent to the mouse in normal mode, so its reply can be told apart.
    /// </summary>
    public enum FWCMD
    {
        NULL,
        GET_FWVER,
    }
}
