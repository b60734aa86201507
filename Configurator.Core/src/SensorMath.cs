/*
 * Stateless helpers: conversion between a filter cut-off frequency and a filter parameter N for a
 * sample time, a cross-tilt test on three axis values, and selection of zero registers for a
 * platform code produced by PlatformUtils.DetectPlatformFromVersion.
 */
using System;
using System.Collections.Generic;

namespace Configurator.Core
{
    public static class SensorMath
    {
        /// <summary>
        /// Uses tau = 1/(2πf); f = 0 makes tau infinite and a = 0, so the root is taken of negative
        /// infinity and the result is NaN.
        /// </summary>
        public static float FtoN(float f, float sampleTime)
        {
            return TauToN(1 / (2 * f * (float)Math.PI),sampleTime);
        }

        /// <summary>
        /// Inverse of NtoTau: cos a − 1 = −1/(2N(N+1)) makes the root 2N+1. Example T = 0.01, f ≈
        /// 11.5: a ≈ 0.7227, cos a = 0.75, sqrt(9) = 3, N = 1.
        /// </summary>
        private static float TauToN(float tau, float sampleTime)
        {
            float a = sampleTime/tau;
            return -0.5f +0.5f * (float)Math.Sqrt(1 - 2/(Math.Cos(a)-1));
        }

        /// <summary>
        /// Example N = 1, T = 0.01: (2+2−1)/4 = 0.75, acos ≈ 0.7227, tau ≈ 0.01384; N = 0 divides
        /// by zero and gives NaN.
        /// </summary>
        private static float NtoTau(float N, float sampleTime)
        {
            return (float)(sampleTime / Math.Acos((
                (float)(2 * N * N + 2 * N - 1) / (2 * N * N + 2 * N))));
        }

        public static float NtoF(int N, float sampleTime)
        {
            return 1 / (2 * (float)Math.PI * NtoTau(N,sampleTime));
        }

        /// <summary>
        /// True when |z| is at least the x–y length: x = 3, y = 4, z = 5 is true, z = 4.9 false,
        /// all zeros true.
        /// </summary>
        public static bool ExceedsCrosstiltLimit(float x, float y,float z)
        {
            return Math.Abs(z) >= Math.Sqrt(x*x+ y*y);

        }

        /// <summary>
        /// Returns a new list each call holding the shared static REG objects: zeroEnabled first,
        /// then 4 more for P354, 12 for P355 or P358, none for any other string.
        /// </summary>
        public static  List<REG> GetZeroRegistersForPlatform(string platform)
        {
            List<REG> zeroRegistersForPlatform = new List<REG>() { iRegisterList.zeroEnabled };
            if (platform == "P354")
            {
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimit354);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValue_X_354);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValue_Y_354);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValue_Z_354);
            }
            else if (platform == "P355")
            {
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimit_X_355);
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimit_Y_355);
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimit_Z_355);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValue_X_355);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValue_Y_355);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValue_Z_355);
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimitIncl_X);
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimitIncl_Y);
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimitIncl_Z);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValueIncl_X);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValueIncl_Y);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValueIncl_Z);
            }
            else if (platform == "P358")
            {
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimit_X_358);
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimit_Y_358);
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimit_Z_358);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValue_X_358);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValue_Y_358);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValue_Z_358);
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimitIncl_X);
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimitIncl_Y);
                zeroRegistersForPlatform.Add(iRegisterList.zeroLimitIncl_Z);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValueIncl_X);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValueIncl_Y);
                zeroRegistersForPlatform.Add(iRegisterList.zeroValueIncl_Z);
            }
            return zeroRegistersForPlatform;
        }
    }
}
