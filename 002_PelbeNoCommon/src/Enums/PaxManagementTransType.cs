namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the different transaction types exposed on a terminal.
    /// </summary>
    public enum PaxManagementTransType
    {
        /// <summary>
        /// Specifies the transaction should init.
        /// </summary>
        Init = 1,

        /// <summary>
        /// Specifies the transaction should get a variable value.
        /// </summary>
        GetVar = 2,

        /// <summary>
        /// Specifies the transaction should set a variable value.
        /// </summary>
        SetVar = 3,

        /// <summary>
        /// Specifies the transaction should show a dialog.
        /// </summary>
        ShowDialog = 4,

        /// <summary>
        /// Specifies the transaction should get a signature.
        /// </summary>
        GetSignature = 5,

        /// <summary>
        /// Specifies the transaction should show a message.
        /// </summary>
        ShowMessage = 6,

        /// <summary>
        /// Specifies the transaction should clear a message.
        /// </summary>
        ClearMessage = 7,

        /// <summary>
        /// Specifies the transaction should reset.
        /// </summary>
        Reset = 8,

        /// <summary>
        /// Specifies the transaction should update an image.
        /// </summary>
        UpdateImage = 9,

        /// <summary>
        /// Specifies the transaction should do the signature.
        /// </summary>
        DoSignature = 10,

        /// <summary>
        /// Specifies the transaction should delete an image.
        /// </summary>
        DeleteImage = 11,

        /// <summary>
        /// Specifies the transaction should thank the user.
        /// </summary>
        ShowThankYou = 12,

        /// <summary>
        /// Specifies the transaction should reboot.
        /// </summary>
        Reboot = 13,

        /// <summary>
        /// Specifies the transaction should get the pin block.
        /// </summary>
        GetPinBlock = 14,

        /// <summary>
        /// Specifies the transaction should input an account.
        /// </summary>
        InputAccount = 15,

        /// <summary>
        /// Specifies the transaction should reset the msr.
        /// </summary>
        ResetMsr = 15,

        /// <summary>
        /// Specifies the transaction should display an input box.
        /// </summary>
        InputText = 17,

        /// <summary>
        /// Specifies the transaction should check a file.
        /// </summary>
        CheckFile = 18,

        /// <summary>
        /// Specifies the transaction should show a text box.
        /// </summary>
        ShowTextBox = 27,

        /// <summary>
        /// Specifies the transaction should update a resource.
        /// </summary>
        UpdateResource = 43,
    }
}
