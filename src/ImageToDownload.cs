/*
 * Pairs a download URL with the local file path to write it to.
 */
using UnityEngine;

public class ImageToDownload {
    public string sourceUrl;
    public string saveAddress;
}
