namespace FenmeZo {
    using System;
    using Microsoft.SPOT;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        private static System.Resources.ResourceManager manager;

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if ((object)manager == null) {
                    manager = new System.Resources.ResourceManager("FenmeZo.Resources", typeof(Resources).Assembly);
                }
                return manager;
            }
        }

        /// <summary>
        ///   Returns the bitmap designated by the given resource
        /// </summary>
        internal static Bitmap GetBitmap(BitmapResources id)
        {
		return ((Bitmap)(ResourceUtility.GetObject(ResourceManager, id)));
        }

        /// <summary>
        ///   Returns the font designated by the given resource
        /// </summary>
        internal static Microsoft.SPOT.Font GetFont(FontResources id)
        {
		return ((Microsoft.SPOT.Font)(ResourceUtility.GetObject(ResourceManager, id)));
        }

        /// <summary>
        ///   Returns the binary resource as an array of bytes.
        /// </summary>
        internal static byte[] GetBytes(BinaryResources id)
        {
		return ((byte[])(ResourceUtility.GetObject(ResourceManager, id)));
        }
		
		[System.Serializable]
		internal enum BinaryResources : short
		{
			ballHitPaddle = -15467,
			ballMiss = 7264,
			ballHitWall = 17558,
			beep = 24604,
			click = 1,
			countdown = 2,
			close = 3,
			shot01 = 4,
			attack01 = 5,
			hit01 = 6,
		}
		
		[System.Serializable]
		internal enum BitmapResources : short
		{
			file_csproj = -32358,
			enemy = -30285,
			unknown = -29632,
			file_jpg = -29298,
			form_dropdown_arrow_select = -27602,
			file_dll = -27272,
			form_dropdown_arrow = -25711,
			file_other = -25231,
			file_html = -24197,
			taskbar_icon_usb = -23183,
			icon_info_selected = -22168,
			icon_sd_storage = -20673,
			ship_left = -20410,
			file_video = -17701,
			file_csprojuser = -16883,
			form_button_focus = -16087,
			icon_usb_mouse = -15941,
			thrust = -14043,
			icon_clock = -13187,
			taskbar = -10808,
			shot1 = -7459,
			icon_display = -7072,
			file_cs = -6586,
			folder_up = -6480,
			file_pdf = -2843,
			fez_evil = -2210,
			file_text = -1439,
			btn_close = -1039,
			file_exe = -1030,
			icon_usb_storage = -935,
			cursor = 1313,
			form_dropdown = 1921,
			paddle_left = 4825,
			seq_keyboard = 9788,
			icon_usb_keyboard = 10196,
			taskbar_timebox = 10224,
			form_button_disabled = 10374,
			ship_right = 10602,
			gun_fire = 10605,
			icon_terminal = 10980,
			icon_pong = 11014,
			gun = 11389,
			form_dropdown_focus = 11479,
			file_image = 11845,
			file_vbs = 12168,
			folder = 14568,
			seq_mouse = 14854,
			ship = 14877,
			form_dropdown_select = 16660,
			paddle_right = 17625,
			logo = 17715,
			file_mov = 18617,
			icon_info = 20608,
			file_zip = 24720,
			icon_usb_joystick = 25884,
			icon_selected = 27108,
			form_dropdown_arrow_focus = 27485,
			form_button = 29365,
			ball = 31292,
		}
		
		[System.Serializable]
		internal enum FontResources : short
		{
			CourierNew32Bold = -10415,
			small = 13070,
			NinaB = 18060,
			SegoeUI12Bold = 21608,
		}
	}
}
