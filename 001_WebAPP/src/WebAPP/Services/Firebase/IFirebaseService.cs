/*
 * Declares the Firebase operations: uploading a file from an input change event under a numeric
 * id, which returns a string, and getting a Firestore document reference.
 */
using BlazorDownloadFile;
using Data.Utilities;
using Google.Cloud.Firestore;
using Microsoft.AspNetCore.Components.Forms;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Services.Firebase;

#region IFirebaseService

/// <summary>
/// IFirebaseService.
/// </summary>
public interface IFirebaseService
{
    #region Methods

    /// <summary>
    /// Upload
    /// </summary>
    Task<string> UploadPicture(InputFileChangeEventArgs args, int id);
    DocumentReference AutoUpdate();
    #endregion
}
#endregion
