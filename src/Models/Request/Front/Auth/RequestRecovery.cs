/*
 * Holds an email address and converts explicitly to RequestLKRecovery by copying Email; Email
 * defaults to an empty string rather than null on a new instance.
 */
using Authentication.Models.Api.Request;
using System.ComponentModel.DataAnnotations;
using UMKBCoreAPI.Common;

namespace EMCAdapter.Api.Models.Request.Front.Auth
{
    public class RequestRecovery
    {
        public string Email { get; set; } = string.Empty;

        public static explicit operator RequestLKRecovery(RequestRecovery obj)
        {
            RequestLKRecovery model = new RequestLKRecovery()
            {
                Email = obj.Email
            };

            return model;
        }
    }
}
