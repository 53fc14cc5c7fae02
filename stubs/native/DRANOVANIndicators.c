/*
 * Stand-in for the vendor's native indicator library (DRANOVANIndicators.dll, JalraRix.dll), which
 * is not to be had. DRANOVAN_IndicatorInit is the entitlement (licence) check: this stand-in
 * always refuses it, so it never issues an indicator id and every indicator runs on its
 * not-entitled path. Nothing makes it accept.
 */

int DRANOVAN_IndicatorInit(const char *tpe, const char *ind, const char *sym)
{
	return -1;
}

/* No id was ever issued, so no bar is taken. */
int DRANOVAN_IndicatorSetBar(int id, int barno, int edate, int etime, double O, double H, double L,
	double C, double pV, double nV)
{
	return -1;
}

/* No id was ever issued, so no parameter is taken. */
int DRANOVAN_IndicatorSetParameter(int id, int parm, double val)
{
	return -1;
}

/* An id that was never issued holds no values. */
double DRANOVAN_IndicatorValue(int id, int valid)
{
	return 0.0;
}
