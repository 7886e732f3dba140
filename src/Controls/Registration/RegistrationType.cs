namespace PrireNor.PM.UI.Controls.Registration
{
    /// <summary>
    /// The user's answer to the registration question.
    /// </summary>
    public enum RegistrationType
    {
        /// <summary>Register later: a reminder date is set.</summary>
        Later,
        /// <summary>Register now on the registration portal.</summary>
        RegisterUser,
        /// <summary>Already registered: enter the mail and code.</summary>
        ValidateUser
    }
}
