/*
 * Procedure codes grouped by hundreds. The 100s hold the generic procedure and diagrams. The 200s
 * and 300s hold five speed and five profile verifications. The 400s hold fifty numbered
 * verifications, and 500 is the overall verification.
 */
namespace Quatania.CDGeomMgd.Serie
{
    public enum ProcedureCode
    {
        GenericProcedure = 100,

        /// <summary>
        /// Diagram procedures 101 to 108 follow directly after the generic base at 100.
        /// </summary>
        AndPlan			= 101,
        AndAlt			= 102,
        DiagramVel		= 103,
        DiagramChainage	= 104,
        BaseElemChainage	= 105,
        DiagramHectometer	= 106, 
        AndamentoCigliSlope	= 107, 
        AndamentoCigliElev	= 108, 

		/* Procedure standard di verifica */
        VerificaVel1	= 200,
        /// <summary>
        /// These continue from VerificaVel1 = 200, so VerificaVelN = 199 + N.
        /// </summary>
        VerificaVel2	= 201,
        VerificaVel3	= 202,
        VerificaVel4	= 203,
        VerificaVel5	= 204,

        /// <summary>
        /// Profile verifications: VerificaProfN = 299 + N, so VerificaProf5 = 304.
        /// </summary>
        VerificaProf1	= 300,
        VerificaProf2	= 301,
        VerificaProf3	= 302,
        VerificaProf4	= 303,
        VerificaProf5	= 304,

        /// <summary>
        /// VerificaN = 399 + N. For example, Verifica1 = 400, Verifica25 = 424 and Verifica50 =
        /// 449.
        /// </summary>
        Verifica1	= 400,
        Verifica2	= 401,
        Verifica3	= 402,
        Verifica4	= 403,
        Verifica5	= 404,
        Verifica6	= 405,
        Verifica7	= 406,
        Verifica8	= 407,
        Verifica9	= 408,
        Verifica10	= 409,
        Verifica11	= 410,
        Verifica12	= 411,
        Verifica13	= 412,
        Verifica14	= 413,
        Verifica15	= 414,
        Verifica16	= 415,
        Verifica17	= 416,
        Verifica18	= 417,
        Verifica19	= 418,
        Verifica20	= 419,
        Verifica21	= 420,
        Verifica22	= 421,
        Verifica23	= 422,
        Verifica24	= 423,
        Verifica25	= 424,
        Verifica26	= 425,
        Verifica27	= 426,
        Verifica28	= 427,
        Verifica29	= 428,
        Verifica30	= 429,
        Verifica31	= 430,
        Verifica32	= 431,
        Verifica33	= 432,
        Verifica34	= 433,
        Verifica35	= 434,
        Verifica36	= 435,
        Verifica37	= 436,
        Verifica38	= 437,
        Verifica39	= 438,
        Verifica40	= 439,
        Verifica41	= 440,
        Verifica42	= 441,
        Verifica43	= 442,
        Verifica44	= 443,
        Verifica45	= 444,
        Verifica46	= 445,
        Verifica47	= 446,
        Verifica48	= 447,
        Verifica49	= 448,
        Verifica50	= 449,

        /// <summary>
        /// A single overall verification, placed after the 400 block.
        /// </summary>
        VerificaComplessiva1	= 500
    }
}
