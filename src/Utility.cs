/*
 * The enums label what ErrorDialog and popupScript show, and the handler pins the service's
 * certificate by its public key.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Static;
using UnityEngine.Networking;

namespace Assets.scripts.Utility
{
    public enum ErrorSeverity
    {
        Success,
        Warning,
        Danger
    }

    public enum ErrorCategory
    {
        Ethernet,
        Warning
    }

    /// <summary>
    /// Accepts the service's certificate only when its public key is the pinned one,
    /// Static_ServiceVariable.ServicePublicKey.
    /// </summary>
    public class AcceptAllCertificatesSignedWithASpecificKeyPublicKey : CertificateHandler
    {
        protected override bool ValidateCertificate(byte[] certificateData)
        {
            // The certificate is disposed as soon as the key has been read.
            using (X509Certificate2 certificate = X509CertificateLoader.LoadCertificate(certificateData))
            {
                // GetPublicKeyString gives the key as hex, and the case-insensitive comparison
                // accepts the pinned value in upper or lower case.
                return certificate.GetPublicKeyString().Equals(Static_ServiceVariable.ServicePublicKey, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
