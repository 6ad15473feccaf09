namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// A list of different types of credit card verification methods that the EMV chip was set to use
    /// </summary>
    public enum CreditCardVerificationMethod
    {
        /// <summary>
        /// The method is unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The PIN entered by the cardholder is passed to the card as
        /// clear text s part of an EMV transaction.
        /// </summary>
        PlaintextOfflinePinVerification = 1,

        /// <summary>
        /// The PIN entered by the cardholder is encrypted and then sent
        /// to the card as an EMV transaction.
        /// The card responds to the host as—Approved, Denied, or Declined.
        /// </summary>
        OnlinePin = 2,

        /// <summary>
        /// The PIN entered by the cardholder is passed to the card as
        /// clear text as part of an EMV transaction.
        /// The card response output is ignored.
        /// Both the signature and the card result are printed on the receipt.
        /// </summary>
        PlaintextOfflinePinAndSignature = 3,

        /// <summary>
        /// The PIN entered by the cardholder is encrypted and then sent
        /// to the card as an EMV transaction.
        /// The card response output is ignored.
        /// Both the signature and the PIN result are printed on the receipt.
        /// </summary>
        EncipheredOfflinePin = 4,

        /// <summary>
        /// The cardholder signs the receipt.
        /// This process is only applicable if the cardholder has chosen to speak
        /// a language other than English in the language-selection menu.
        /// </summary>
        EncipheredOfflinePinAndSignature = 5,

        /// <summary>
        /// The cardholder signs the receipt.
        /// </summary>
        Signature = 6,

        /// <summary>
        /// no CVM (Verification) is required by the terminal for this transaction, most likely because something
        /// in the client hasn't been configured.
        /// </summary>
        NoVerificationRequired = 7,

        // Members the other parts use; numbers after those already given.
        Cash = 8,
        Debit = 9,
        NoCardVerificationMethodPerformed = 10,
        NoPinEntryCapability = 11,
        PinEntryCapability = 12,
        PinOnly = 13,
        PinVerified = 14,
        SignatureCaptured = 15,
    }
}
