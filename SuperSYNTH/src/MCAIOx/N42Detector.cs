/*
 * Plain N42 data holders: a detector with its ID, codes and a list of characteristics that carry a
 * value, units and class code, plus an energy calibration stored as coefficient text.
 */
namespace MCAIOx {
using System;
using System.Collections.Generic;

// ========================
// N42 Detector Data
// ========================
    public class Detector {
        public string ID;
        public string CategoryCode;
        public string KindCode;
        public List<Characteristic> characteristics = new List<Characteristic>();
    }

    public class Characteristic {
        public string Name;
        public string Value;
        public string Units;
        public string ClassCode;
    }

// ========================
// N42 Energy Calibration Data
// ========================
    public class EnergyCalibration {
        public string ID;
        public string Coefficients;
    }

}
