using System;
using System.Collections.Generic;
using UnityEngine;

public static class SharingController
{
    public static void PostOnFacebook(Texture2D photo, string attachmentName, string textKey, string urlKey) { }
    public static void SendEmail(Texture2D photo, string attachmentPath, string attachmentName, string attachmentNameKey, string subjectKey, string bodyPart1Key, string bodyPart2Key, string urlKey) { }
    public static void AddToPhotoLibrary(Texture2D photo, string attachmentNameKey) { }
}
