namespace MultiSIBControl
{
    /// <summary>
    /// One history row for the report grid: the date and 205 values, in the column order of
    /// the query. Public properties, so the grid can bind to them.
    /// </summary>
    public class ReportRecordData
    {
        public string Date { get; set; }
        public decimal V001 { get; set; }
        public decimal V002 { get; set; }
        public decimal V003 { get; set; }
        public decimal V004 { get; set; }
        public decimal V005 { get; set; }
        public decimal V006 { get; set; }
        public decimal V007 { get; set; }
        public decimal V008 { get; set; }
        public decimal V009 { get; set; }
        public decimal V010 { get; set; }
        public decimal V011 { get; set; }
        public decimal V012 { get; set; }
        public decimal V013 { get; set; }
        public decimal V014 { get; set; }
        public decimal V015 { get; set; }
        public decimal V016 { get; set; }
        public decimal V017 { get; set; }
        public decimal V018 { get; set; }
        public decimal V019 { get; set; }
        public decimal V020 { get; set; }
        public decimal V021 { get; set; }
        public decimal V022 { get; set; }
        public decimal V023 { get; set; }
        public decimal V024 { get; set; }
        public decimal V025 { get; set; }
        public decimal V026 { get; set; }
        public decimal V027 { get; set; }
        public decimal V028 { get; set; }
        public decimal V029 { get; set; }
        public decimal V030 { get; set; }
        public decimal V031 { get; set; }
        public decimal V032 { get; set; }
        public decimal V033 { get; set; }
        public decimal V034 { get; set; }
        public decimal V035 { get; set; }
        public decimal V036 { get; set; }
        public decimal V037 { get; set; }
        public decimal V038 { get; set; }
        public decimal V039 { get; set; }
        public decimal V040 { get; set; }
        public decimal V041 { get; set; }
        public decimal V042 { get; set; }
        public decimal V043 { get; set; }
        public decimal V044 { get; set; }
        public decimal V045 { get; set; }
        public decimal V046 { get; set; }
        public decimal V047 { get; set; }
        public decimal V048 { get; set; }
        public decimal V049 { get; set; }
        public decimal V050 { get; set; }
        public decimal V051 { get; set; }
        public decimal V052 { get; set; }
        public decimal V053 { get; set; }
        public decimal V054 { get; set; }
        public decimal V055 { get; set; }
        public decimal V056 { get; set; }
        public decimal V057 { get; set; }
        public decimal V058 { get; set; }
        public decimal V059 { get; set; }
        public decimal V060 { get; set; }
        public decimal V061 { get; set; }
        public decimal V062 { get; set; }
        public decimal V063 { get; set; }
        public decimal V064 { get; set; }
        public decimal V065 { get; set; }
        public decimal V066 { get; set; }
        public decimal V067 { get; set; }
        public decimal V068 { get; set; }
        public decimal V069 { get; set; }
        public decimal V070 { get; set; }
        public decimal V071 { get; set; }
        public decimal V072 { get; set; }
        public decimal V073 { get; set; }
        public decimal V074 { get; set; }
        public decimal V075 { get; set; }
        public decimal V076 { get; set; }
        public decimal V077 { get; set; }
        public decimal V078 { get; set; }
        public decimal V079 { get; set; }
        public decimal V080 { get; set; }
        public decimal V081 { get; set; }
        public decimal V082 { get; set; }
        public decimal V083 { get; set; }
        public decimal V084 { get; set; }
        public decimal V085 { get; set; }
        public decimal V086 { get; set; }
        public decimal V087 { get; set; }
        public decimal V088 { get; set; }
        public decimal V089 { get; set; }
        public decimal V090 { get; set; }
        public decimal V091 { get; set; }
        public decimal V092 { get; set; }
        public decimal V093 { get; set; }
        public decimal V094 { get; set; }
        public decimal V095 { get; set; }
        public decimal V096 { get; set; }
        public decimal V097 { get; set; }
        public decimal V098 { get; set; }
        public decimal V099 { get; set; }
        public decimal V100 { get; set; }
        public decimal V101 { get; set; }
        public decimal V102 { get; set; }
        public decimal V103 { get; set; }
        public decimal V104 { get; set; }
        public decimal V105 { get; set; }
        public decimal V106 { get; set; }
        public decimal V107 { get; set; }
        public decimal V108 { get; set; }
        public decimal V109 { get; set; }
        public decimal V110 { get; set; }
        public decimal V111 { get; set; }
        public decimal V112 { get; set; }
        public decimal V113 { get; set; }
        public decimal V114 { get; set; }
        public decimal V115 { get; set; }
        public decimal V116 { get; set; }
        public decimal V117 { get; set; }
        public decimal V118 { get; set; }
        public decimal V119 { get; set; }
        public decimal V120 { get; set; }
        public decimal V121 { get; set; }
        public decimal V122 { get; set; }
        public decimal V123 { get; set; }
        public decimal V124 { get; set; }
        public decimal V125 { get; set; }
        public decimal V126 { get; set; }
        public decimal V127 { get; set; }
        public decimal V128 { get; set; }
        public decimal V129 { get; set; }
        public decimal V130 { get; set; }
        public decimal V131 { get; set; }
        public decimal V132 { get; set; }
        public decimal V133 { get; set; }
        public decimal V134 { get; set; }
        public decimal V135 { get; set; }
        public decimal V136 { get; set; }
        public decimal V137 { get; set; }
        public decimal V138 { get; set; }
        public decimal V139 { get; set; }
        public decimal V140 { get; set; }
        public decimal V141 { get; set; }
        public decimal V142 { get; set; }
        public decimal V143 { get; set; }
        public decimal V144 { get; set; }
        public decimal V145 { get; set; }
        public decimal V146 { get; set; }
        public decimal V147 { get; set; }
        public decimal V148 { get; set; }
        public decimal V149 { get; set; }
        public decimal V150 { get; set; }
        public decimal V151 { get; set; }
        public decimal V152 { get; set; }
        public decimal V153 { get; set; }
        public decimal V154 { get; set; }
        public decimal V155 { get; set; }
        public decimal V156 { get; set; }
        public decimal V157 { get; set; }
        public decimal V158 { get; set; }
        public decimal V159 { get; set; }
        public decimal V160 { get; set; }
        public decimal V161 { get; set; }
        public decimal V162 { get; set; }
        public decimal V163 { get; set; }
        public decimal V164 { get; set; }
        public decimal V165 { get; set; }
        public decimal V166 { get; set; }
        public decimal V167 { get; set; }
        public decimal V168 { get; set; }
        public decimal V169 { get; set; }
        public decimal V170 { get; set; }
        public decimal V171 { get; set; }
        public decimal V172 { get; set; }
        public decimal V173 { get; set; }
        public decimal V174 { get; set; }
        public decimal V175 { get; set; }
        public decimal V176 { get; set; }
        public decimal V177 { get; set; }
        public decimal V178 { get; set; }
        public decimal V179 { get; set; }
        public decimal V180 { get; set; }
        public decimal V181 { get; set; }
        public decimal V182 { get; set; }
        public decimal V183 { get; set; }
        public decimal V184 { get; set; }
        public decimal V185 { get; set; }
        public decimal V186 { get; set; }
        public decimal V187 { get; set; }
        public decimal V188 { get; set; }
        public decimal V189 { get; set; }
        public decimal V190 { get; set; }
        public decimal V191 { get; set; }
        public decimal V192 { get; set; }
        public decimal V193 { get; set; }
        public decimal V194 { get; set; }
        public decimal V195 { get; set; }
        public decimal V196 { get; set; }
        public decimal V197 { get; set; }
        public decimal V198 { get; set; }
        public decimal V199 { get; set; }
        public decimal V200 { get; set; }
        public decimal V201 { get; set; }
        public decimal V202 { get; set; }
        public decimal V203 { get; set; }
        public decimal V204 { get; set; }
        public decimal V205 { get; set; }

        public ReportRecordData(string date, decimal v001, decimal v002, decimal v003, decimal v004, decimal v005, decimal v006, decimal v007, decimal v008, decimal v009, decimal v010, decimal v011, decimal v012, decimal v013, decimal v014, decimal v015, decimal v016, decimal v017, decimal v018, decimal v019, decimal v020, decimal v021, decimal v022, decimal v023, decimal v024, decimal v025, decimal v026, decimal v027, decimal v028, decimal v029, decimal v030, decimal v031, decimal v032, decimal v033, decimal v034, decimal v035, decimal v036, decimal v037, decimal v038, decimal v039, decimal v040, decimal v041, decimal v042, decimal v043, decimal v044, decimal v045, decimal v046, decimal v047, decimal v048, decimal v049, decimal v050, decimal v051, decimal v052, decimal v053, decimal v054, decimal v055, decimal v056, decimal v057, decimal v058, decimal v059, decimal v060, decimal v061, decimal v062, decimal v063, decimal v064, decimal v065, decimal v066, decimal v067, decimal v068, decimal v069, decimal v070, decimal v071, decimal v072, decimal v073, decimal v074, decimal v075, decimal v076, decimal v077, decimal v078, decimal v079, decimal v080, decimal v081, decimal v082, decimal v083, decimal v084, decimal v085, decimal v086, decimal v087, decimal v088, decimal v089, decimal v090, decimal v091, decimal v092, decimal v093, decimal v094, decimal v095, decimal v096, decimal v097, decimal v098, decimal v099, decimal v100, decimal v101, decimal v102, decimal v103, decimal v104, decimal v105, decimal v106, decimal v107, decimal v108, decimal v109, decimal v110, decimal v111, decimal v112, decimal v113, decimal v114, decimal v115, decimal v116, decimal v117, decimal v118, decimal v119, decimal v120, decimal v121, decimal v122, decimal v123, decimal v124, decimal v125, decimal v126, decimal v127, decimal v128, decimal v129, decimal v130, decimal v131, decimal v132, decimal v133, decimal v134, decimal v135, decimal v136, decimal v137, decimal v138, decimal v139, decimal v140, decimal v141, decimal v142, decimal v143, decimal v144, decimal v145, decimal v146, decimal v147, decimal v148, decimal v149, decimal v150, decimal v151, decimal v152, decimal v153, decimal v154, decimal v155, decimal v156, decimal v157, decimal v158, decimal v159, decimal v160, decimal v161, decimal v162, decimal v163, decimal v164, decimal v165, decimal v166, decimal v167, decimal v168, decimal v169, decimal v170, decimal v171, decimal v172, decimal v173, decimal v174, decimal v175, decimal v176, decimal v177, decimal v178, decimal v179, decimal v180, decimal v181, decimal v182, decimal v183, decimal v184, decimal v185, decimal v186, decimal v187, decimal v188, decimal v189, decimal v190, decimal v191, decimal v192, decimal v193, decimal v194, decimal v195, decimal v196, decimal v197, decimal v198, decimal v199, decimal v200, decimal v201, decimal v202, decimal v203, decimal v204, decimal v205)
        {
            Date = date;
            V001 = v001;
            V002 = v002;
            V003 = v003;
            V004 = v004;
            V005 = v005;
            V006 = v006;
            V007 = v007;
            V008 = v008;
            V009 = v009;
            V010 = v010;
            V011 = v011;
            V012 = v012;
            V013 = v013;
            V014 = v014;
            V015 = v015;
            V016 = v016;
            V017 = v017;
            V018 = v018;
            V019 = v019;
            V020 = v020;
            V021 = v021;
            V022 = v022;
            V023 = v023;
            V024 = v024;
            V025 = v025;
            V026 = v026;
            V027 = v027;
            V028 = v028;
            V029 = v029;
            V030 = v030;
            V031 = v031;
            V032 = v032;
            V033 = v033;
            V034 = v034;
            V035 = v035;
            V036 = v036;
            V037 = v037;
            V038 = v038;
            V039 = v039;
            V040 = v040;
            V041 = v041;
            V042 = v042;
            V043 = v043;
            V044 = v044;
            V045 = v045;
            V046 = v046;
            V047 = v047;
            V048 = v048;
            V049 = v049;
            V050 = v050;
            V051 = v051;
            V052 = v052;
            V053 = v053;
            V054 = v054;
            V055 = v055;
            V056 = v056;
            V057 = v057;
            V058 = v058;
            V059 = v059;
            V060 = v060;
            V061 = v061;
            V062 = v062;
            V063 = v063;
            V064 = v064;
            V065 = v065;
            V066 = v066;
            V067 = v067;
            V068 = v068;
            V069 = v069;
            V070 = v070;
            V071 = v071;
            V072 = v072;
            V073 = v073;
            V074 = v074;
            V075 = v075;
            V076 = v076;
            V077 = v077;
            V078 = v078;
            V079 = v079;
            V080 = v080;
            V081 = v081;
            V082 = v082;
            V083 = v083;
            V084 = v084;
            V085 = v085;
            V086 = v086;
            V087 = v087;
            V088 = v088;
            V089 = v089;
            V090 = v090;
            V091 = v091;
            V092 = v092;
            V093 = v093;
            V094 = v094;
            V095 = v095;
            V096 = v096;
            V097 = v097;
            V098 = v098;
            V099 = v099;
            V100 = v100;
            V101 = v101;
            V102 = v102;
            V103 = v103;
            V104 = v104;
            V105 = v105;
            V106 = v106;
            V107 = v107;
            V108 = v108;
            V109 = v109;
            V110 = v110;
            V111 = v111;
            V112 = v112;
            V113 = v113;
            V114 = v114;
            V115 = v115;
            V116 = v116;
            V117 = v117;
            V118 = v118;
            V119 = v119;
            V120 = v120;
            V121 = v121;
            V122 = v122;
            V123 = v123;
            V124 = v124;
            V125 = v125;
            V126 = v126;
            V127 = v127;
            V128 = v128;
            V129 = v129;
            V130 = v130;
            V131 = v131;
            V132 = v132;
            V133 = v133;
            V134 = v134;
            V135 = v135;
            V136 = v136;
            V137 = v137;
            V138 = v138;
            V139 = v139;
            V140 = v140;
            V141 = v141;
            V142 = v142;
            V143 = v143;
            V144 = v144;
            V145 = v145;
            V146 = v146;
            V147 = v147;
            V148 = v148;
            V149 = v149;
            V150 = v150;
            V151 = v151;
            V152 = v152;
            V153 = v153;
            V154 = v154;
            V155 = v155;
            V156 = v156;
            V157 = v157;
            V158 = v158;
            V159 = v159;
            V160 = v160;
            V161 = v161;
            V162 = v162;
            V163 = v163;
            V164 = v164;
            V165 = v165;
            V166 = v166;
            V167 = v167;
            V168 = v168;
            V169 = v169;
            V170 = v170;
            V171 = v171;
            V172 = v172;
            V173 = v173;
            V174 = v174;
            V175 = v175;
            V176 = v176;
            V177 = v177;
            V178 = v178;
            V179 = v179;
            V180 = v180;
            V181 = v181;
            V182 = v182;
            V183 = v183;
            V184 = v184;
            V185 = v185;
            V186 = v186;
            V187 = v187;
            V188 = v188;
            V189 = v189;
            V190 = v190;
            V191 = v191;
            V192 = v192;
            V193 = v193;
            V194 = v194;
            V195 = v195;
            V196 = v196;
            V197 = v197;
            V198 = v198;
            V199 = v199;
            V200 = v200;
            V201 = v201;
            V202 = v202;
            V203 = v203;
            V204 = v204;
            V205 = v205;
        }
    }
}
