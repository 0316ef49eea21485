using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;


using Autodesk.AutoCAD.Internal.Customization;
using Autodesk.AutoCAD.Customization;
using Autodesk.AutoCAD.Configuration;

namespace Autodesk.AutoCAD.Customization
{
	/// <summary>
	/// Holds every icon once, in parallel lists: m_imageCache keeps the bitmaps as loaded,
	/// m_ImageList keeps them rescaled, and m_resourceIds names the bitmap at the same position, so
	/// all three must change together.
	/// </summary>
	public class BitmapCache
	{
		#region member variables
		static Bitmap m_icon_not_found = null;
		static ArrayList m_imageCache = new ArrayList();
		/// <summary>
		/// Keys ignore case, so two ids that differ only in case share one slot; the value is the
		/// position in the parallel lists.
		/// </summary>
		static Hashtable m_resourceIndices = new Hashtable(new Util.CaseInsensitiveComparer());
		static ArrayList m_resourceIds = new ArrayList();
		/// <summary>
		/// 32-bit depth keeps the alpha channel of the icons when they are rescaled into the list.
		/// </summary>
		static ImageList m_ImageList = new ImageList() { ColorDepth = ColorDepth.Depth32Bit };
		#endregion

		#region static properties

		/// <summary>
		/// gets the complete image list that gets referenced by the buttoncontrol.
		/// it will be reconstructed as necessary and depends upon the resolution.
		/// i.e. a 20x20 bitmaps that gets added to the cache will be transformed
		/// to a bitmap of 16x16 if the imagecontrol uses 16x16 or 32x32 for 32x32
		/// </summary>
		internal static ImageList ImageList
		{
			get
			{
				// Every read of the property may rebuild the list, so callers always get it sized
				// to the current icon size.
				RebuildImageList();
				return m_ImageList;
			}
		}

		/// <summary>
		/// gets the list of resourceIds that hold the images, i.e. id at position 5 
		/// in the list specifies the resourceId of the image at postion 5 in the ImageList
		/// </summary>
		internal static ArrayList ResourceIds
		{
			get
			{
				return m_resourceIds;
			}
		}
		#endregion
		#region static methods/properties
		/// <summary>
		/// recreates the imageList based upon the current resolution, i.e. pixels
		/// reloads it's content whenever the current size of the toolbars 
		/// are changing, i.e. large or small icons
		/// </summary>
		internal static void RebuildImageList()
		{
			// A rebuild happens when the counts differ, for example after images were added
			// to the cache without reaching the list, as AddImageStrip does, or when the icon size changed.
			if (m_ImageList.Images.Count != m_imageCache.Count || m_ImageList.ImageSize != MainForm.ScaledImageSize)
			{
				m_ImageList.Images.Clear();
				// Set the size before re-adding, since each image is scaled to this size as it
				// goes in.
				m_ImageList.ImageSize = MainForm.ScaledImageSize;
				foreach (Bitmap bmp in m_imageCache)
				{
					AddImageToImageList(bmp, -1);
				}
			}
		}

		/// <summary>
		/// add the provided image, ensure that the image is resized to match
		/// the panel/toolbar dimension, i.e. if bitmaps are 16x16 and cui uses
		/// only 20x20 imagesize, then enlarge the bitmaps as well
		/// </summary>
		private static void AddImageToImageList(Bitmap bmp, int index)
		{
			if (null == bmp) return;

			// The size is fixed only while the list is empty, so all entries of one list share one
			// size.
			if (m_ImageList.Images.Empty)
			{
				m_ImageList.ImageSize = MainForm.ScaledImageSize;
			}

			// A bitmap that already fits is stored as it is, with no copy.
			if (bmp.Size == m_ImageList.ImageSize)
			{
				if (index < 0 || index >= m_ImageList.Images.Count)
					m_ImageList.Images.Add(bmp);
				else
					m_ImageList.Images[index] = bmp;
			}
			else
			{
				// Scales to the list size while the cache keeps the original, e.g. a 20x20 icon
				// becomes 16x16 in a 16x16 list and can later be rebuilt at 32x32 from the 20x20
				// source.
				Bitmap bmp2 = new Bitmap(bmp, m_ImageList.ImageSize);
				// An index of -1 or one past the end appends, so an index only replaces an
				// existing entry.
				if (index < 0 || index >= m_ImageList.Images.Count)
					m_ImageList.Images.Add(bmp2);
				else
					m_ImageList.Images[index] = bmp2;
			}
		}


		#region public static methods

		/// <summary>
		/// if the resourceId is valid, meaning it is neither empty nor null, 
		/// there is a bitmap associated with it
		/// </summary>
		/// <param name="resourceId">the icons resourceId, i.e. its unique id</param>
		/// <returns>true if it is non-empty and not null</returns>
		public static bool isValidResourceId(string resourceId)
		{
			// Null is checked first because the hashtable throws on a null key.
			return !string.IsNullOrEmpty(resourceId) && m_resourceIndices.ContainsKey(resourceId);
		}

		/// <summary>
		/// retrieve the index used to get the icon from the imageList, 
		/// -1 if the resourceId is not known
		/// </summary>
		/// <param name="resourceId">the icons resourceId, i.e. its unique id</param>
		/// <returns>the index in the array</returns>
		public static int resourceIndex(string resourceId)
		{
			if (!isValidResourceId(resourceId)) return -1;
			return (int)m_resourceIndices[resourceId];
		}

		/// <summary>
		/// cleanup the cache
		/// </summary>
		public static void Clear()
		{
			m_imageCache.Clear();
			m_resourceIndices.Clear();
			m_resourceIds.Clear();
			m_ImageList.Images.Clear();
		}

		/// <summary>
		/// set the icon to show if the specified icon does not exist
		/// should be called with some sort of x image icon to signal
		/// non-existence.
		/// </summary>
		/// <param name="bitmap"></param>
		public static void SetNotFound(Bitmap bitmap)
		{
			int nWidth = bitmap.Width;
			m_icon_not_found = bitmap;
		}

		/// <summary>
		/// simply verifies whether the specified resourceId is referenced within 
		/// the bitmap cache
		/// </summary>
		/// <param name="resourceId">the unique identifier to check</param>
		/// <returns>true if the resourceId exists within the bitmap cache</returns>
		public static bool HasResourceId(string resourceId)
		{
			return m_resourceIndices.ContainsKey(resourceId);
		}

		/// <summary>
		/// add the specified resourceId explicitly to the list of known 
		/// image resourceId's, maybe required for id't that don't hold an image
		/// since the underlying persisted xml maybe off-sync, i.e. referring
		/// to icon that no longer exist in the cui nor launcher.
		/// </summary>
		public static void AddResourceId(string resourceId)
		{
			if (!HasResourceId(resourceId))
			{
				// The new id gets the current count as its position, matching the slot the bitmap
				// takes when it is appended next.
				m_resourceIndices.Add(resourceId, m_resourceIds.Count);
				m_resourceIds.Add(resourceId);
			}
		}

		/// <summary>
		/// remove the specified resourceId from the list of known 
		/// image resourceId's, automatically done when removing an image
		/// from the cache, only necessary if there is no image for the specified
		/// resourceId
		/// </summary>
		public static void RemoveResourceId(string resourceId)
		{
			if (HasResourceId(resourceId))
			{
				m_resourceIndices.Remove(resourceId);
				m_resourceIds.Remove(resourceId);
			}
		}

		public static void AddImage(Bitmap bitmap, string resourceId)
		{
			if (!HasResourceId(resourceId))
			{
				// The id is registered before the bitmap is appended, so both land on the same
				// position.
				AddResourceId(resourceId);
				m_imageCache.Add(bitmap);
				AddImageToImageList(bitmap, -1);
			}
			else
			{
				// A known id keeps its position and only its bitmap is swapped.
				ReloadImage(bitmap, resourceId);
			}
		}

		/// <summary>
		/// adds a bitmap which contains multiple bitmaps, where the height of each bitmap
		/// is equal to the widht, i.e. 60x20 contains 3*(20x20) bitmaps
		/// the bitmaps added to the cache do not contain any resourceId references, hence can
		/// only be removed again if the whole bitmapcache is cleared
		/// </summary>
		/// <param name="strip">contains multiple bitmap of width = height</param>
		public static void AddImageStrip(Bitmap strip)
		{
			// The strip height sets the frame size, e.g. a 60x20 strip yields three 20x20 images.
			ImageList il = new ImageList() { ImageSize = new Size(strip.Height, strip.Height) };
			il.Images.AddStrip(strip);
			foreach(Bitmap bmp in il.Images)
				m_imageCache.Add(bmp);
		}

		public static void RemoveImage(string resourceId)
		{
			if (!HasResourceId(resourceId)) return;

			// The position must be read before the id is removed, since removal drops the mapping.
			int index = resourceIndex(resourceId);
			m_imageCache.RemoveAt(index);
			RemoveResourceId(resourceId);
			m_ImageList.Images.RemoveAt(index);
		}

		/// <summary>
		/// Uses the provided bitmap and creates a reference to it,
		/// i.e. remove the bitmap with the old resourceId and
		/// add it to the cache with the new resourceId, refresh
		/// the control referencing it.
		/// </summary>
		/// <param name="idFrom"></param>
		/// <param name="idTo"></param>
		/// <returns></returns>
		internal static bool TransferImage(string idFrom, string idTo)
		{
			// Ordinal compare: ids differing only in case are treated as different here although
			// the cache ignores case.
			if(0 == String.Compare(idFrom, idTo, StringComparison.Ordinal)) return true;
			if (!HasResourceId(idFrom)) return false;

			int nIndex = resourceIndex(idFrom);
			if (nIndex >= m_imageCache.Count) return false;
			// Keep the bitmap before RemoveImage drops it from the cache, so it can be stored
			// under the new id.
			var bmp = m_imageCache[nIndex] as Bitmap;
			RemoveImage(idFrom);
			AddImage(bmp, idTo);

			// refresh the controls and list of icons
			ButtonControl.Instance.SetImageList(ImageList, ResourceIds);

			// if the button we are controlling is the button which has just received a 
			// new image, it may not call SetImageList repeatedly, hence we're calling
			// SetNewImage explicitly
			ButtonControl.Instance.SetNewImage(idTo);


			return true;
		}

		/// <summary>
		/// simply replaces the bitmap for the specified resourceId, this is used
		/// because different aspect ratios may not easily by resized afterwards
		/// </summary>
		/// <param name="bitmap"></param>
		/// <param name="resourceId"></param>
		static void ReloadImage(Bitmap bitmap, string resourceId)
		{
			if (m_resourceIndices.ContainsKey(resourceId))
			{
				int nIndex = resourceIndex(resourceId);
				m_imageCache[nIndex] = bitmap;
				AddImageToImageList(bitmap, nIndex);
			}
		}

		/// <summary>
		/// GetImage for a specified resourceId, small specified small (16x16) or large (32x32) icon
		/// If there is no icon for the resourceId specified, then the cui is invoked to 
		/// retrieve a bitmap from there. Returns null if there is no icon and return null = true
		/// </summary>
		/// <param name="resourceId">the icons resourceId</param>
		/// <param name="small">indicates whether a small (16x16) icon vs. large icon (32x32)
		/// is referenced</param>
		/// <param name="return_null">if true and no icon can be found, return null
		/// instead of the not-found icon</param>
		/// <returns></returns>
		public static Bitmap GetImage(string resourceId, bool small, bool return_null)
		{
			if (string.IsNullOrEmpty(resourceId))
			{
				return return_null ? null : m_icon_not_found;
			}

			// Only ids of CUI type are fetched from the host menu resources; the fetched bitmap is
			// cached, so later calls skip the host.
			if (!m_resourceIndices.ContainsKey(resourceId) && (MenuPackage.GetImageType(resourceId) == MenuPackage.ImageType.IMAGE_FROM_CUI))
			{
				Bitmap bmp = Autodesk.AutoCAD.Internal.Utils.CUIBitmapGet(null, resourceId, small);

				if (bmp != null) AddImage(bmp, resourceId);
			}

			if (m_resourceIndices.ContainsKey(resourceId))
			{
				int index = resourceIndex(resourceId);
				// Guards against a registered id with no bitmap at its position, as left by
				// AddResourceId.
				if (0 <= index && m_imageCache.Count > index)
				{
					return (Bitmap)m_imageCache[index];
				}
			}

			return return_null ? null : m_icon_not_found;
		}

		/// <summary>
		/// when removing an image from a control, it may be referenced by the large or smallImage property,
		/// use this method to transform it into the proper image based upon the current settings,
		/// i.e. whether small icons shall be used or less important whether large icons shall be
		/// used if there are no small icon available
		/// </summary>
		/// <param name="resourceIdSmall"></param>
		/// <param name="resourceIdLarge"></param>
		/// <param name="small"></param>
		/// <returns></returns>
		public static Bitmap GetImage(string resourceIdSmall, string resourceIdLarge, bool small)
		{
			// The large id wins when it is known; the small id is only a fallback, and the size
			// asked for is still passed by the small flag.
			if (!isValidResourceId(resourceIdLarge))
			{
				if (!isValidResourceId(resourceIdSmall)) return m_icon_not_found;
				return GetImage(resourceIdSmall, small, false);
			}
			return GetImage(resourceIdLarge, small, false);
		}

		/// <summary>
		/// loads the image from the specified file, or from a package if the path
		/// refers to one, and refreshes the controls referencing it
		/// </summary>
		/// <param name="path">the image file, also used as resourceId</param>
		/// <param name="small"></param>
		/// <returns>false if the path is empty or the package image could not be loaded</returns>
		public static bool LoadImageFromPath(string path, bool small)
		{
			if (string.IsNullOrEmpty(path)) return false;

			if (MenuPackage.GetImageType(path) == MenuPackage.ImageType.IMAGE_FROM_PACKAGE)
				return LoadImageFromPackage(path);

			// An unreadable file leaves the cache as it was but the method still returns true.
			if (!HasResourceId(path))
			{
				try
				{
					AddImage(new Bitmap(path), path);
				}
				catch
				{
					// the file can't be read as an image, keep the cache as it is
				}
			}
			else
			{
				try
				{
					ReloadImage(new Bitmap(path), path);
				}
				catch
				{
					// the file can't be read as an image, keep the cache as it is
				}
			}

			// The controls are refreshed even when the file could not be loaded.
			ButtonControl.Instance.SetImageList(ImageList, ResourceIds);
			ButtonControl.Instance.SetNewImage(path);
			return true;
		}

		/// <summary>
		/// loads the image referenced within a package, the undecorated name
		/// is used as resourceId, and refreshes the controls referencing it
		/// </summary>
		/// <param name="packageImage">the package path followed by the image name</param>
		/// <returns>true if the image could be retrieved from the package</returns>
		public static bool LoadImageFromPackage(string packageImage)
		{
			if (string.IsNullOrEmpty(packageImage)) return false;
			if (MenuPackage.GetImageType(packageImage) != MenuPackage.ImageType.IMAGE_FROM_PACKAGE) return false;

			// The undecorated name, not the full package path, is the key, so the same image name
			// from two packages shares one slot.
			string resourceId = MainForm.unDecoratedName(packageImage);
			// The text before the last backslash is the package path; the name must contain a
			// backslash, since without one LastIndexOf gives -1 and Remove throws.
			Bitmap bmp = MenuPackage.GetBitmapFromPackage(packageImage.Remove(packageImage.LastIndexOf('\\')), resourceId);
			if (bmp == null) return false;

			if (!HasResourceId(resourceId))
				AddImage(bmp, resourceId);
			else
				ReloadImage(bmp, resourceId);

			ButtonControl.Instance.SetImageList(ImageList, ResourceIds);
			// SetNewImage is called explicitly because the button showing this id may not pick up
			// the new list on its own.
			ButtonControl.Instance.SetNewImage(resourceId);
			return true;
		}
		#endregion
		#endregion
	}
}
