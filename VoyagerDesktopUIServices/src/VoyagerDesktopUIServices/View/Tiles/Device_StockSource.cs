namespace VoyagerDesktopUIServices.View.Tiles
{
    /// <summary>
    /// The device's paper sources that the status tile draws as trays. Each name ends with its
    /// data-model value, which the tile compares with a stock's tray value.
    /// </summary>
    public enum Device_StockSource
    {
        BYPASS_7151 = 7151,
        TRAY_1_7153 = 7153,
        TRAY_2_7154 = 7154,
        TRAY_3_7155 = 7155,
        TRAY_4_7156 = 7156,
        TRAY_5_7157 = 7157,
        TRAY_6_7158 = 7158,
        TRAY_7_7159 = 7159,
        TRAY_8_7160 = 7160,
        TRAY_9_7161 = 7161,
        BYPASS_8260 = 8260,
        BYPASS_9163 = 9163,
        BYPASS_1_9450 = 9450,
        BYPASS_2_9451 = 9451,
        BYPASS_3_9452 = 9452,
        BYPASS_4_9453 = 9453,
        PRIORITY_1_9454 = 9454,
        PRIORITY_2_9455 = 9455,
        PRIORITY_3_9456 = 9456,
        PRIORITY_4_9457 = 9457,
        ENVELOPE_1_9458 = 9458,
        ENVELOPE_2_9459 = 9459,
        ENVELOPE_3_9460 = 9460,
        ENVELOPE_4_9461 = 9461,
        TRAY_8_1_9462 = 9462,
        TRAY_8_2_9463 = 9463,
        TRAY_8_3_9464 = 9464,
        TRAY_8_4_9465 = 9465,
        ALT_1_9480 = 9480,
        ALT_2_9481 = 9481,
        ALT_3_9482 = 9482,
        ALT_4_9483 = 9483,
        ALT_5_9484 = 9484,
        ALT_6_9485 = 9485,
        ALT_7_9486 = 9486,
        ALT_8_9487 = 9487,
        ADF_9854 = 9854
    }
}
