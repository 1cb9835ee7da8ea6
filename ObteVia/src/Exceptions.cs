/*
 * Declares two exceptions for rejected passwords, each with a fixed message and no constructor
 * taking another message or an inner exception.
 */
using System;

namespace ObteVia
{
    public class PasswordStrengthException : Exception
    {
        public PasswordStrengthException()
            : base("The password does not meet the password requirement.")
        {
        }
    }

    public class PasswordIsPreviousException : Exception
    {
        public PasswordIsPreviousException()
            : base("The password has been used before.")
        {
        }
    }
}
