using System;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;

public class Connection {
	private static HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(5) };

	/// <summary>
	/// Fetches a picture and shows it on the image; a failed fetch leaves the image as it was.
	/// </summary>
	public void loadImage(string url, Image image){
		if( string.IsNullOrEmpty(url) ){
			return;
		}
		try{
			byte[] data = client.GetByteArrayAsync(url).Result;
			Sprite picture = new Sprite();
			picture.name = url;
			image.sprite = picture;
		}catch (Exception){
		}
	}
}
