/*
 * Builds per-device register maps. Each constructor creates REG objects for numbered registers and
 * assigns them to members inherited from iRegisterList, then appends most of them to canWriteList.
 * The two device classes share most register numbers. They differ in the second REG argument, in
 * how many switch channels exist, and in the unit string given to the angle registers. Registers
 * left out of canWriteList, such as the angle and type registers, stay reachable only through
 * their members.
 */
namespace QG40NConfiguratorTool
{
    /// <summary>
    /// Three-channel variant: every switch, filter and angle quantity has registers for channels 1
    /// to 3.
    /// </summary>
    public class QG40NTiltAccelerationREGLIST : iRegisterList
    {
        public QG40NTiltAccelerationREGLIST()
        {

            // Switch registers form blocks of three consecutive numbers per quantity. Warning set
            // point is 1306-1308, hysteresis 1309-1311, delay off 1312-1314 and delay on
            // 1315-1317. Alarm set point is 1321-1323, hysteresis 1324-1326, delay off 1327-1329
            // and delay on 1330-1332. Channel N sits at the block start plus N-1, so SW2 alarm
            // delay on is 1330+1 = 1331.
            alarmSetPointSW1 = new REG(1321, 1F);
            alarmSetPointSW2 = new REG(1322, 1F);
            alarmSetPointSW3 = new REG(1323, 1F);
            canWriteList.Add(alarmSetPointSW1);
            canWriteList.Add(alarmSetPointSW2);
            canWriteList.Add(alarmSetPointSW3);
            // Alarm set points reach canWriteList before warning set points here, the reverse of
            // the dual class, so the two lists hold the same kinds of registers in a different
            // order.
            warningSetPointSW1 = new REG(1306, 1F);
            warningSetPointSW2 = new REG(1307, 1F);
            warningSetPointSW3 = new REG(1308, 1F);
            canWriteList.Add(warningSetPointSW1);
            canWriteList.Add(warningSetPointSW2);
            canWriteList.Add(warningSetPointSW3);
            // Delay registers take 40 as their second argument in this class against 15 in the
            // dual class; set points and hysteresis take 1 here and 0.01 there.
            alarmDelayOnSW1 = new REG(1330, 40F);
            alarmDelayOnSW2 = new REG(1331, 40F);
            alarmDelayOnSW3 = new REG(1332, 40F);
            canWriteList.Add(alarmDelayOnSW1);
            canWriteList.Add(alarmDelayOnSW2);
            canWriteList.Add(alarmDelayOnSW3);
            alarmDelayOffSW1 = new REG(1327, 40F);
            alarmDelayOffSW2 = new REG(1328, 40F);
            alarmDelayOffSW3 = new REG(1329, 40F);
            canWriteList.Add(alarmDelayOffSW1);
            canWriteList.Add(alarmDelayOffSW2);
            canWriteList.Add(alarmDelayOffSW3);
            warningDelayOnSW1 = new REG(1315, 40F);
            warningDelayOnSW2 = new REG(1316, 40F);
            warningDelayOnSW3 = new REG(1317, 40F);
            canWriteList.Add(warningDelayOnSW1);
            canWriteList.Add(warningDelayOnSW2);
            canWriteList.Add(warningDelayOnSW3);
            warningDelayOffSW1 = new REG(1312, 40F);
            warningDelayOffSW2 = new REG(1313, 40F);
            warningDelayOffSW3 = new REG(1314, 40F);
            canWriteList.Add(warningDelayOffSW1);
            canWriteList.Add(warningDelayOffSW2);
            canWriteList.Add(warningDelayOffSW3);
            alarmHystSW1 = new REG(1324, 1F);
            alarmHystSW2 = new REG(1325, 1F);
            alarmHystSW3 = new REG(1326, 1F);
            canWriteList.Add(alarmHystSW1);
            canWriteList.Add(alarmHystSW2);
            canWriteList.Add(alarmHystSW3);
            warningHystSW1 = new REG(1309, 1F);
            warningHystSW2 = new REG(1310, 1F);
            warningHystSW3 = new REG(1311, 1F);
            canWriteList.Add(warningHystSW1);
            canWriteList.Add(warningHystSW2);
            canWriteList.Add(warningHystSW3);
            // Filter factor, static factor, filter band and enable registers have the same numbers
            // and second arguments in both classes.
            staticLPFFactor1 = new REG(1085, 0.25F);
            staticLPFFactor2 = new REG(1086, 0.25F);
            staticLPFFactor3 = new REG(1087, 0.25F);
            canWriteList.Add(staticLPFFactor1);
            canWriteList.Add(staticLPFFactor2);
            canWriteList.Add(staticLPFFactor3);
            staticFactor1 = new REG(1105, 1F);
            staticFactor2 = new REG(1106, 1F);
            staticFactor3 = new REG(1107, 1F);
            canWriteList.Add(staticFactor1);
            canWriteList.Add(staticFactor2);
            canWriteList.Add(staticFactor3);
            staticLPFBand1 = new REG(1080, 0.1666F);
            staticLPFBand2 = new REG(1081, 0.1666F);
            staticLPFBand3 = new REG(1082, 0.1666F);
            canWriteList.Add(staticLPFBand1);
            canWriteList.Add(staticLPFBand2);
            canWriteList.Add(staticLPFBand3);
            // Enable registers use the single-argument constructor, unlike their neighbours, yet
            // are still added to canWriteList.
            staticLPFEnable1 = new REG(1075);
            staticLPFEnable2 = new REG(1076);
            staticLPFEnable3 = new REG(1077);
            canWriteList.Add(staticLPFEnable1);
            canWriteList.Add(staticLPFEnable2);
            canWriteList.Add(staticLPFEnable3);
            // Angle registers get a unit string but are not added to canWriteList; they differ
            // from the dual class only in second argument and unit.
            angleM1 = new REG(1130, 1F);
            angleM2 = new REG(1131, 1F);
            angleM3 = new REG(1132, 1F);
            angleM1.unit = "mg";
            angleM2.unit = "mg";
            angleM3.unit = "mg";
            // Type registers use a three-argument form with an int second argument and true, and
            // stay out of canWriteList.
            MType1 = new REG(1006, 1, true);
            MType2 = new REG(1007, 1, true);
            MType3 = new REG(1008, 1, true);
        }
    }

    /// <summary>
    /// Two-channel switch variant: only the first two registers of each switch block are assigned,
    /// so numbers such as 1308 or 1332 are not mapped here and the SW3 switch members are never set
    /// by this constructor. Angle and filter registers still cover three channels.
    /// </summary>
    public class QG40NDUALInclinoREGLIST : iRegisterList
    {
        public QG40NDUALInclinoREGLIST()
        {
            // canWriteList order here is warning then alarm set points, then warning delays, alarm
            // delays, and the hysteresis pairs, followed by the filter registers.
            warningSetPointSW1 = new REG(1306, 0.01F);
            warningSetPointSW2 = new REG(1307, 0.01F);
            canWriteList.Add(warningSetPointSW1);
            canWriteList.Add(warningSetPointSW2);
            alarmSetPointSW1 = new REG(1321, 0.01F);
            alarmSetPointSW2 = new REG(1322, 0.01F);
            canWriteList.Add(alarmSetPointSW1);
            canWriteList.Add(alarmSetPointSW2);
            warningDelayOnSW1 = new REG(1315, 15F);
            warningDelayOnSW2 = new REG(1316, 15F);
            canWriteList.Add(warningDelayOnSW1);
            canWriteList.Add(warningDelayOnSW2);
            warningDelayOffSW1 = new REG(1312, 15F);
            warningDelayOffSW2 = new REG(1313, 15F);
            canWriteList.Add(warningDelayOffSW1);
            canWriteList.Add(warningDelayOffSW2);
            alarmDelayOnSW1 = new REG(1330, 15F);
            alarmDelayOnSW2 = new REG(1331, 15F);
            canWriteList.Add(alarmDelayOnSW1);
            canWriteList.Add(alarmDelayOnSW2);
            alarmDelayOffSW1 = new REG(1327, 15F);
            alarmDelayOffSW2 = new REG(1328, 15F);
            canWriteList.Add(alarmDelayOffSW1);
            canWriteList.Add(alarmDelayOffSW2);
            warningHystSW1 = new REG(1309, 0.01F);
            warningHystSW2 = new REG(1310, 0.01F);
            canWriteList.Add(warningHystSW1);
            canWriteList.Add(warningHystSW2);
            alarmHystSW1 = new REG(1324, 0.01F);
            alarmHystSW2 = new REG(1325, 0.01F);
            canWriteList.Add(alarmHystSW1);
            canWriteList.Add(alarmHystSW2);
            // Three angle registers are mapped even though switches have only two channels.
            angleM1 = new REG(1130, 0.01F);
            angleM2 = new REG(1131, 0.01F);
            angleM3 = new REG(1132, 0.01F);
            angleM1.unit = "°";
            angleM2.unit = "°";
            angleM3.unit = "°";
            staticLPFFactor1 = new REG(1085, 0.25F);
            staticLPFFactor2 = new REG(1086, 0.25F);
            staticLPFFactor3 = new REG(1087, 0.25F);
            canWriteList.Add(staticLPFFactor1);
            canWriteList.Add(staticLPFFactor2);
            canWriteList.Add(staticLPFFactor3);
            staticFactor1 = new REG(1105, 1F);
            staticFactor2 = new REG(1106, 1F);
            staticFactor3 = new REG(1107, 1F);
            canWriteList.Add(staticFactor1);
            canWriteList.Add(staticFactor2);
            canWriteList.Add(staticFactor3);
            staticLPFBand1 = new REG(1080, 0.1666F);
            staticLPFBand2 = new REG(1081, 0.1666F);
            staticLPFBand3 = new REG(1082, 0.1666F);
            canWriteList.Add(staticLPFBand1);
            canWriteList.Add(staticLPFBand2);
            canWriteList.Add(staticLPFBand3);
            staticLPFEnable1 = new REG(1075);
            staticLPFEnable2 = new REG(1076);
            staticLPFEnable3 = new REG(1077);
            canWriteList.Add(staticLPFEnable1);
            canWriteList.Add(staticLPFEnable2);
            canWriteList.Add(staticLPFEnable3);
            // Only two type registers are assigned, with the single-argument constructor instead
            // of the tilt class's three-argument form, and neither goes into canWriteList.
            MType1 = new REG(1006);
            MType2 = new REG(1007);
        }
    }
}
