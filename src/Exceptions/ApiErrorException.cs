/*
 * Carries the API's error view model and uses its Description as the exception message. A null
 * argument throws NullReferenceException while the message is being built.
 */
using BaseRazorClassLibrary.ViewModels;
using System;

namespace BaseRazorClassLibrary.Exceptions
{
    public class ApiErrorException : Exception
    {
        public ErrorResponseViewModel ErrorResponse { get; set; }

        public ApiErrorException(ErrorResponseViewModel errorResponseViewModel) : base(errorResponseViewModel.Description)
        {
            ErrorResponse = errorResponseViewModel;
        }
    }
}
