/*
 * Holds plain data that links the UI to the sensor. TextControl ties a Windows Forms control to
 * its REG, optional text converters, an upload flag, a ControlFlow and a display name. Sensor
 * keeps descriptive strings that start as "unknown" and a few numeric properties.
 */
using System.Windows.Forms;
using Configurator.Core;

namespace QG40NConfiguratorTool
{
    /// <summary>
    /// Converts a register text for display (in) or a control text for writing (out).
    /// </summary>
    public delegate string customFunction(string value);

    public class TextControl
    {
        public Control target;
        public bool canUpload;
        public REG register;
        /// <summary>
        /// Both converters start null when not set, so callers must check them before invoking.
        /// </summary>
        public customFunction inFunction;
        public customFunction outFunction;
        public ControlFlow flow;
        public string displayName;

        public TextControl()
        {
        }
    }

    public class Sensor
    {
        public string family = "unknown";
        public string platform = "unknown";
        public string type = "unknow";
        public string output = "unknown";
        public string measuringRange = "unknown";
        public string mounting = "unknown";
        public string adjustedSensorName = "unknown";
        public string supplyVoltage = "unknown";
        public string sensitiveAxes = "unknown";
        public string accelerationChip = "unknown";
        public string firmwareVersion = "unknown";

        /// <summary>
        /// Sampling period in seconds (0.04 is 25 Hz).
        /// </summary>
        public float sampleTime = 0.04f;

        /// <summary>
        /// Starts at 0 until assigned.
        /// </summary>
        public float maxMeasuringRange;
        public bool doubleAngle;
        public Sensor()
        {
        }
    }
}
